/*
 * Imports people from a DBF or CSV file into the database. The browse button fills the path box;
 * loading reads the file through Jet OLE DB into a DataTable, shows it in DGPreview and builds one
 * ColumnInfo per column whose SelectedTarget maps that column to a person setter or, for bool
 * columns, to a row filter. Importing needs a loaded file, a column mapped to the team target and
 * a template team from the view model. It drops rows the filters reject, runs each mapped Tester,
 * and only if all pass creates one person per row, applies the setters and saves once.
 */
using JalnoTro;
using ImportExportLib;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Data.Entity.Validation;

namespace Skola
{
    /// <summary>
    /// Interaction logic for DBFImportPersons.xaml
    /// </summary>
    [DBFImportPersonsModuleInfo]
    public sealed partial class DBFImportPersons : UserControl, IDisposable
    {
        /// <summary>
        /// Table from the last file load; the preview grid and the import both read it, and Dispose
        /// releases it.
        /// </summary>
        DataTable dt;
        /// <summary>
        /// One entry per column of dt, in column order; null until a file has been loaded, which
        /// the import checks before anything else.
        /// </summary>
        List<ColumnInfo> columninfos;

        /// <summary>
        /// Extra input passed to every setter; only the team setter reads it, copying scheduling
        /// settings from TeamTemplate into teams it creates.
        /// </summary>
        public class DataForSetter
        {
            public team TeamTemplate;
        }

        public class TargetColumn
        {
            public string Caption { get; set; }
        }

        /// <summary>
        /// Maps a source column onto a person. Setter receives the context, the new person, the raw
        /// cell (null for an empty cell) and the shared DataForSetter. Tester is optional; it gets
        /// that column's values from the rows that pass the filters, and returning false stops the
        /// import before the database is touched.
        /// </summary>
        public class TargetColumn_Setter : TargetColumn
        {
            public Action<CsbehereDbContext, JalnoTro.person, object, DataForSetter> Setter;
            public Func<IEnumerable<object>, bool> Tester;
        }

        /// <summary>
        /// Maps a bool column to a row filter; a row is imported only if ImportIt returns true for
        /// its cell, and a checked cell excludes the row.
        /// </summary>
        public class TargetColumn_Filter : TargetColumn
        {
            public Func<object, bool> ImportIt;
        }

        static TargetColumn_Setter TCPrijmeni = new TargetColumn_Setter()
        {
            Caption = "Příjmení",
            Setter = (c, p, o, d) => p.lastname = SafeToString(o),
        };
        static TargetColumn_Setter TCJmeno = new TargetColumn_Setter()
        {
            Caption = "Jméno",
            Setter = (c, p, o, d) => p.firstname = SafeToString(o),
        };
        /// <summary>
        /// The caption is read from application resources when the static fields are first
        /// initialised, so the resource key must exist by then.
        /// </summary>
        static TargetColumn_Setter TCSkupina = new TargetColumn_Setter()
        {
            Caption = ((string)Application.Current.FindResource("Label_persongroup")),
            Setter = (c, p, o, d) => p.persongroup = FindOrCreatePersonGroup(c, SafeToString(o)),
        };
        /// <summary>
        /// Unlike the group setter, a blank cell is not turned into null: a null cell looks up or
        /// creates a team whose name is the empty string.
        /// </summary>
        static TargetColumn_Setter TCTym = new TargetColumn_Setter()
        {
            Caption = ((string)Application.Current.FindResource("Label_team")),
            Setter = (c, p, o, d) => p.team = FindOrCreateTeam(c, o == null ? "" : o.ToString(), d),
        };
        static TargetColumn_Setter TCOsobniCislo = new TargetColumn_Setter()
        {
            Caption = "Osobní číslo",
            Setter = (c, p, o, d) => { if (o != null) p.personalnr = o.ToString(); },
            Tester = (cisla) => {
                // Values are compared as strings, so only exact text repeats count, and OrderBy
                // only sorts the listed duplicates. Nulls are ignored and values already in the
                // database are not checked. Example: A1, B2, A1 gives one group with key A1, so
                // the message lists A1 and false is returned.
                var duplikaty = cisla.Where(c => c != null).Select(c => c.ToString()).OrderBy(c => c).GroupBy(c => c, c => c).Where(g => g.Count() > 1).ToList();
                if (duplikaty.Any()) {
                    MessageBox.Show(
                        "Následující osobní čísla se vyskytují v datech vícekrát, import není možný:" + Environment.NewLine
                        + String.Join(Environment.NewLine, duplikaty.Select(d => d.Key))
                        );
                    return false;
                }
                return true;
            }
        };
        static TargetColumn_Setter TCExterniCislo = new TargetColumn_Setter()
        {
            Caption = "Externí číslo",
            Setter = (c, p, o, d) => { if (o != null) p.mainexternalnr = o.ToString(); },
            Tester = (cisla) => {
                var duplikaty = cisla.Where(c => c != null).Select(c => c.ToString()).OrderBy(c => c).GroupBy(c => c, c => c).Where(g => g.Count() > 1).ToList();
                if (duplikaty.Any()) {
                    MessageBox.Show(
                        "Následující externí čísla se vyskytují v datech vícekrát, import není možný:" + Environment.NewLine
                        + String.Join(Environment.NewLine, duplikaty.Select(d => d.Key))
                        );
                    return false;
                }
                return true;
            }
        };
        static TargetColumn_Setter TCKlicEM = new TargetColumn_Setter()
        {
            Caption = "MIVEZO EM klíč (4 byte, desítkově)",
            Setter = (c, p, o, d) =>
            {
                if (o != null)
                {
                    uint hodnota;
                    if (uint.TryParse(o.ToString(), out hodnota))
                    {
                        // On a little-endian machine this puts the most significant byte first:
                        // 305419896 is 0x12345678, GetBytes gives 78 56 34 12 and Reverse makes 12
                        // 34 56 78. Text that does not parse as uint adds no key.
                        var keyBytes = BitConverter.GetBytes(hodnota).Reverse().ToArray();

                        // Searches keys tracked by the context, both those loaded before the
                        // import and those added by earlier rows, so an existing key is attached
                        // again instead of a second one being created.
                        personkey key = personkey.FindPersonKeyLocal(c, c.personkeys.Local, KeyTechId.MIVEZO_EM, keyBytes);
                        if (key == null)
                        {
                            key = new personkey() { name = o.ToString() };
                            key.SetVISEM(keyBytes);
                        }
                        p.personkeys.Add(key);
                    }
                }
            },
            Tester = (cisla) => {
                // Only values that parse as uint are checked, matching what the setter imports;
                // they are compared as text, so 0012 and 12 are not counted as the same chip
                // although both parse to 12.
                var duplikaty = cisla.Where(c => c != null).Select(c => c.ToString()).Where(c => uint.TryParse(c, out uint tmp)).OrderBy(c => c).GroupBy(c => c, c => c).Where(g => g.Count() > 1).ToList();
                if (duplikaty.Any()) {
                    MessageBox.Show(
                        "Následující čísla čipů se vyskytují v datech vícekrát, import není možný:" + Environment.NewLine
                        + String.Join(Environment.NewLine, duplikaty.Select(d => d.Key))
                        );
                    return false;
                }
                return true;
            }
        };
        static TargetColumn_Setter TCKlicMifare = new TargetColumn_Setter()
        {
            Caption = "MIVEZO obecný klíč (4 byte, desítkově)",
            Setter = (c, p, o, d) =>
            {
                if (o != null)
                {
                    uint hodnota;
                    if (uint.TryParse(o.ToString(), out hodnota))
                    {
                        // Same byte order as the EM key setter; only the key kind searched for and
                        // the Set method called differ.
                        var keyBytes = BitConverter.GetBytes(hodnota).Reverse().ToArray();

                        personkey key = personkey.FindPersonKeyLocal(c, c.personkeys.Local, KeyTechId.MIVEZO_generic, keyBytes);
                        if (key == null)
                        {
                            key = new personkey() { name = o.ToString() };
                            key.SetMIVEZO(keyBytes);
                        }
                        p.personkeys.Add(key);
                    }
                }
            },
            Tester = (cisla) => {
                var duplikaty = cisla.Where(c => c != null).Select(c => c.ToString()).Where(c => uint.TryParse(c, out uint tmp)).OrderBy(c => c).GroupBy(c => c, c => c).Where(g => g.Count() > 1).ToList();
                if (duplikaty.Any()) {
                    MessageBox.Show(
                        "Následující čísla čipů se vyskytují v datech vícekrát, import není možný:" + Environment.NewLine
                        + String.Join(Environment.NewLine, duplikaty.Select(d => d.Key))
                        );
                    return false;
                }
                return true;
            }
        };
        static TargetColumn_Setter TCKlicMifareHex = new TargetColumn_Setter()
        {
            Caption = "MF klíč změnit pořadí dvojic (4 byte, hexa)",
            Setter = (c, p, o, d) =>
            {
                if (o != null)
                {
                    String hexto = o.ToString();
                    byte[] hexbytes;
                    // Cells that Import.TryGetHexMifareKeyBytes rejects add no key; accepted cells
                    // use the bytes it returns for both the lookup and the new key.
                    if (Import.TryGetHexMifareKeyBytes(hexto, out hexbytes))
                    {
                        personkey key = personkey.FindPersonKeyLocal(c, c.personkeys.Local, KeyTechId.MifareKey, hexbytes);
                        if (key == null)
                        {
                            key = new personkey() { name = o.ToString() };
                            key.SetMifare(hexbytes);
                        }
                        p.personkeys.Add(key);
                    }
                }
            },
            Tester = (cisla) => {
                // Groups by the parsed key bytes rather than the text, so two spellings that yield
                // the same bytes count as one duplicate; the message lists the bytes as formatted
                // by BitConverter.ToString, for example 12-34-56-78.
                var duplikaty = cisla.Where(c => c != null).Select(c => c.ToString()).Select(c => new { text = c, valid = Import.TryGetHexMifareKeyBytes(c, out var klic), klic }).ToList().Where(c => c.valid).GroupBy(c => BitConverter.ToString(c.klic)).Where(g => g.Count() > 1).ToList();
                if (duplikaty.Any()) {
                    MessageBox.Show(
                        "Následující čísla čipů se vyskytují v datech vícekrát, import není možný:" + Environment.NewLine
                        + String.Join(Environment.NewLine, duplikaty.Select(d => d.Key))
                        );
                    return false;
                }
                return true;
            }
        };

        /// <summary>
        /// Choices offered for non-bool columns; declared after the fields it lists because static
        /// initialisers run in textual order, and an earlier placement would fill the array with
        /// nulls.
        /// </summary>
        public static TargetColumn[] TargetColumns_String = { TCJmeno, TCPrijmeni, TCSkupina, TCTym, TCOsobniCislo, TCExterniCislo, TCKlicEM, TCKlicMifare, TCKlicMifareHex };

        static TargetColumn_Filter TCNeimportovat = new TargetColumn_Filter()
        {
            Caption = ("Neimportovat řádek"),
            ImportIt = (o) => o == null || !(bool)o,
        };

        public static TargetColumn[] TargetColumns_Bool = { TCNeimportovat };


        /// <summary>
        /// Header object of one preview column: the source column name, the targets it may be
        /// mapped to and the chosen one, or null for an unmapped column.
        /// </summary>
        public class ColumnInfo
        {
            public String OriginalName { get; set; }
            public TargetColumn[] TargetList { get; set; }
            public TargetColumn SelectedTarget { get; set; }
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public DBFImportPersons()
        {
            InitializeComponent();
            // The view model supplies SelectedTeam for the import and receives Loaded after a file
            // load, both through DataContext.
            DataContext = new DBFImportPersonsVM();
        }

        /// <summary>
        /// Searches only teams tracked by the context, which the import loads beforehand; a new
        /// team is added to the context, so later rows with the same name reuse it. Example: rows
        /// A, A, B create teams A and B once each. dt must carry a TeamTemplate, which the import
        /// checks.
        /// </summary>
        private static team FindOrCreateTeam(CsbehereDbContext dbctx, string name, DataForSetter dt)
        {
            var team = dbctx.teams.Local.FirstOrDefault(t => t.name == name);
            if (team == null)
            {
                team = new team()
                {
                    name = name
                    , worktimeroundingid = dt.TeamTemplate.worktimeroundingid
                    , teamshiftmodelid = dt.TeamTemplate.teamshiftmodelid
                    , weekscheduleid = dt.TeamTemplate.weekscheduleid
                    , advancedscheduleid = dt.TeamTemplate.advancedscheduleid
                };
                dbctx.teams.Add(team);
            }
            return team;
        }

        private static persongroup FindOrCreatePersonGroup(CsbehereDbContext dbctx, string name)
        {
            // Blank or whitespace-only names leave the person without a group instead of creating
            // one; the lookup itself uses the untrimmed name.
            if (name == null || name.Trim().Length == 0)
                return null;
            var skupina = dbctx.persongroups.Local.FirstOrDefault(pg => pg.name == name);
            if (skupina == null)
            {
                skupina = new persongroup() { name = name };
                dbctx.persongroups.Add(skupina);
            }
            return skupina;
        }

        private static string SafeToString(object o)
        {
            if (o == null)
                return "";
            return o.ToString();
        }

        /// <summary>
        /// Browse button: opens the dialog at the folder and file name currently typed, and writes
        /// the chosen path back only when the dialog is confirmed.
        /// </summary>
        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog();
            dialog.CheckFileExists = true;
            dialog.FileName = Path.GetFileName(FilePath.Text);
            if (!string.IsNullOrEmpty(FilePath.Text))
                dialog.InitialDirectory = Path.GetDirectoryName(FilePath.Text);
            dialog.Filter = "Soubory DBF (*.dbf)|*.dbf|Soubory CSV (*.csv)|*.csv|Všechny soubory (*.*)|*.*";
            if (dialog.ShowDialog() == true)
            {
                FilePath.Text = dialog.FileName;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            String filename = FilePath.Text;
            String connectionString;
            bool isdbf = false;

            // The extension picks the Jet connection; in every case Data Source is the file's
            // folder and the file name is later used as the table name in the select.
            switch (Path.GetExtension(filename).ToUpper())
            {
                case ".DBF":
                    connectionString =
                        "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="
                        + Path.GetDirectoryName(filename)
                        + ";Extended Properties=\"dBASE IV\"";
                    isdbf = true;
                    break;
                case ".CSV":
                    connectionString =
                       "Provider=microsoft.jet.oledb.4.0;Data Source=\"" + Path.GetDirectoryName(filename) +
                       "\";Extended Properties=\"text;FMT=Delimited;HDR=Yes;CharacterSet=65001;\"";
                    // Writes a schema.ini beside the file so Jet splits its lines on semicolons;
                    // an existing schema.ini in that folder is replaced.
                    File.WriteAllLines(Path.Combine(Path.GetDirectoryName(filename), "schema.ini"),
                        new string[] { "[" + Path.GetFileName(filename) + "]", "Format = Delimited(;)" });
                    break;
                default:
                    if (MessageBox.Show("Neznámý formát souboru (známé formáty jsou jen CSV, DBF). Zkusit nacist pomoci microsoft jet?", "Neznámý formát souboru", System.Windows.MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        connectionString =
                             "Provider=microsoft.jet.oledb.4.0;Data Source=" + Path.GetDirectoryName(filename) + ";";
                        break;
                    }
                    else
                        return;
            }
            OleDbConnection jetConnection =
                new OleDbConnection(connectionString);
            // A failed open shows the error and leaves the previous table and column mapping in
            // place.
            try { jetConnection.Open(); } catch (Exception ex) { MessageBox.Show(ex.Message); return; }
            OleDbDataAdapter jetAdapter = new OleDbDataAdapter("select * from [" + Path.GetFileName(filename) + "]", jetConnection);
            dt = new DataTable();
            try
            {
                jetAdapter.Fill(dt);
                if (isdbf)
                {
                    // pokus o reparaci kodovani ceskych znaku
                    dt.ChangeEncoding(Encoding.GetEncoding(852), Encoding.GetEncoding(1250));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            finally
            {
                // The finally block also runs on the error return above, so the adapter and
                // connection are released in every case while the filled table stays in memory.
                jetAdapter.Dispose();
                jetConnection.Dispose();
            }
            DGPreview.Columns.Clear();
            columninfos = new List<ColumnInfo>();
            // Each column gets a ColumnInfo used as its grid header. Bool columns are offered only
            // the filter target and shown as check boxes; all others are offered the setter
            // targets. Defaults come from the upper-cased column name, so a column named jmeno is
            // preselected as TCJmeno; other names start unmapped.
            foreach (var c in dt.Columns.Cast<DataColumn>())
            {
                if (c.DataType == typeof(bool))
                {
                    TargetColumn defaultvalue = null;
                    if (c.ColumnName.ToUpper() == "VYRAZEN")
                    {
                        defaultvalue = TCNeimportovat;
                    }
                    ColumnInfo ci = new ColumnInfo()
                    {
                        OriginalName = c.ColumnName,
                        TargetList = TargetColumns_Bool,
                        SelectedTarget = defaultvalue,
                    };
                    columninfos.Add(ci);
                    var ccol = new DataGridCheckBoxColumn()
                    {
                        Binding = new System.Windows.Data.Binding() { Path = new PropertyPath(c.ColumnName) },
                        Header = ci,
                    };
                    DGPreview.Columns.Add(ccol);
                }
                else
                {
                    TargetColumn defaultvalue = null;
                    switch (c.ColumnName.ToUpper())
                    {
                        case ("JMENO"):
                            defaultvalue = TCJmeno;
                            break;
                        case ("PRIJMENI"):
                            defaultvalue = TCPrijmeni;
                            break;
                        case ("ID_C"):
                            defaultvalue = TCOsobniCislo;
                            break;
                        case ("TRIDA"):
                            defaultvalue = TCSkupina;
                            break;
                        case ("KARTA"):
                            defaultvalue = TCKlicEM;
                            break;
                        case ("KAT_VRA"):
                            defaultvalue = TCTym;
                            break;
                    }
                    ColumnInfo ci = new ColumnInfo()
                    {
                        OriginalName = c.ColumnName,
                        TargetList = TargetColumns_String,
                        SelectedTarget = defaultvalue,
                    };
                    columninfos.Add(ci);
                    var ccol = new DataGridTextColumn()
                    {
                        Binding = new System.Windows.Data.Binding() { Path = new PropertyPath(c.ColumnName) },
                        Header = ci,
                    };
                    DGPreview.Columns.Add(ccol);
                }
            }
            // The grid edits dt's rows through its default view, so values changed in the preview
            // are the ones the import reads.
            DGPreview.ItemsSource = dt.DefaultView;
            ((DBFImportPersonsVM)DataContext).Loaded = true;
        }

        /// <summary>
        /// Import button. Checks run in order: a file is loaded, some column maps to the team
        /// target, and the view model has a template team; each failure shows a message and stops.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            if (columninfos == null)
            {
                MessageBox.Show("Vyberte soubor!");
                return;
            }
            if (!columninfos.Any(ci => ci.SelectedTarget == TCTym))
            {
                MessageBox.Show((string)Application.Current.FindResource("Err_noColumnSelected"));
                return;
            }
            var dataForSetter = new DataForSetter()
            {
                TeamTemplate = ((DBFImportPersonsVM)DataContext).SelectedTeam,
            };
            if (dataForSetter.TeamTemplate == null)
            {
                MessageBox.Show((string)Application.Current.FindResource("Err_noTemplateSelected"));
                return;
            }
            var filters = columninfos.Where(ci => ci.SelectedTarget != null && ci.SelectedTarget is TargetColumn_Filter);
            // Rows pass only if every bool column mapped to a filter lets them through. With no
            // filter mapped, every row is imported. An empty cell counts as unchecked, so its row
            // is imported.
            var relevantrows = dt.AsEnumerable().Where(r => filters.All(fi => ((TargetColumn_Filter)fi.SelectedTarget).ImportIt(r.Field<object>(fi.OriginalName)))).ToList();
            // Every Tester runs against the filtered rows before any database work; the first that
            // returns false has already shown its message and ends the import with nothing saved.
            foreach (var ci in columninfos.Where(ci => ci.SelectedTarget != null && ci.SelectedTarget is TargetColumn_Setter))
            {
                var setter = (TargetColumn_Setter)ci.SelectedTarget;
                if (setter.Tester != null)
                {
                    var result = setter.Tester(relevantrows.Select((r) => r.Field<object>(ci.OriginalName)));
                    if (!result)
                        return;
                }
            }

            using (CsbehereDbContext ctx = new CsbehereDbContext())
            {
                // Loading these sets fills their Local collections, which FindOrCreateTeam,
                // FindOrCreatePersonGroup and FindPersonKeyLocal search; without it only items
                // added in this run would be found.
                ctx.teams.Load();
                ctx.persongroups.Load();
                ctx.personkeys.Load();
                try
                {
                    foreach (var r in relevantrows)
                    {
                        // nick, passwordsalt and passwordhash get empty values here because no
                        // setter writes them.
                        JalnoTro.person p = new JalnoTro.person() { nick = "", passwordsalt = "", passwordhash = new byte[0] };

                        // Setters run in column order; if two columns map to the same target, both
                        // run, and for plain fields the later column's value wins.
                        foreach (var ci in columninfos.Where(ci => ci.SelectedTarget != null && ci.SelectedTarget is TargetColumn_Setter))
                        {
                            ((TargetColumn_Setter)ci.SelectedTarget).Setter(ctx, p, r.Field<object>(ci.OriginalName), dataForSetter);
                        }
                        ctx.persons.Add(p);
                    }
                    // One SaveChanges call writes all people, teams, groups and keys created
                    // above; if it throws, the catch blocks report it and no count is shown.
                    ctx.SaveChanges();
                }
                catch (DbEntityValidationException ex)
                {
                    // Lists each failed validation as the entity's type name and message, one per
                    // line.
                    MessageBox.Show(string.Join("\n",
                        ex.EntityValidationErrors.SelectMany(eve => eve.ValidationErrors, (eve, ve) =>
                            eve.Entry.Entity.GetType().Name + ": " + ve.ErrorMessage)),
                        "Chyba při importu");
                    return;
                }
                catch (Exception ex)
                {
                    string message = "";
                    Exception inner = ex;
                    // Walks the InnerException chain so the message includes causes that wrapper
                    // exceptions would otherwise hide.
                    while (inner != null)
                    {
                        message += string.Format("{0}: {1}", inner.GetType(), inner.Message);
                        inner = inner.InnerException;
                    }
                    MessageBox.Show(message, "Chyba při importu");
                    return;
                }
                // The count is of rows that passed the filters, each of which produced one person.
                MessageBox.Show($"Založeno {relevantrows.Count} osob.");
            }
        }

        /// <summary>
        /// IDisposable Interface
        /// </summary>
        public void Dispose()
        {
            // Only the loaded table is released. The OLE DB connection is already disposed when
            // loading ends.
            dt?.Dispose();
        }
    }
}
