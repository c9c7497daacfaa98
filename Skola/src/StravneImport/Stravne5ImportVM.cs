/*
 * View model for the Stravné 5 integration screen. It wraps the inherited database context in a
 * Stravne5Ctx, which holds the settings the screen edits: the DBF file path, the teams and six
 * chip import formats. Each format gets its own ChipImportVM tied by delegates to one context
 * property. Commands let the user pick the DBF file and run the people import, whose summary is
 * then shown with an option to open a detailed report.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Csbehere.Modules;
using System.Windows;
using Microsoft.Win32;
using Lantavex.UI.Generic;
using Lantavex.Base;
using ImportExportLib.Stravne;
using ImportExportLib;
using JalnoTro;
using CSBeHereReports;


namespace Skola.StravneImport
{
    class Stravne5ImportVM : DBBasedVM_WithNotifications
    {
        /// <summary>
        /// Titulek okna
        /// </summary>
        public override string TabTitle
        {
            get
            {
                return "Integrace systému Stravné 5";
            }
        }

        /// <summary>
        /// Created once in the constructor; the chip view models and both commands read and write
        /// through this same instance.
        /// </summary>
        public Stravne5Ctx stravnectx
        {
            get;
        }

        public ChipImportVM ChipImport1 { get; }
        public ChipImportVM ChipImport2 { get; }
        public ChipImportVM ChipImport3 { get; }
        public ChipImportVM ChipImport1_D { get; }
        public ChipImportVM ChipImport2_D { get; }
        public ChipImportVM ChipImport3_D { get; }

        public Stravne5ImportVM()
        {
            stravnectx = new Stravne5Ctx(dbctx);
            // Each ChipImportVM reads its starting state from the context only here, so a format
            // is never copied between instances.
            ChipImport1 = new ChipImportVM(() => stravnectx.ChipImportFormat1, (f) => stravnectx.ChipImportFormat1 = f);
            ChipImport2 = new ChipImportVM(() => stravnectx.ChipImportFormat2, (f) => stravnectx.ChipImportFormat2 = f);
            ChipImport3 = new ChipImportVM(() => stravnectx.ChipImportFormat3, (f) => stravnectx.ChipImportFormat3 = f);
            ChipImport1_D = new ChipImportVM(() => stravnectx.ChipImportFormat1_D, (f) => stravnectx.ChipImportFormat1_D = f);
            ChipImport2_D = new ChipImportVM(() => stravnectx.ChipImportFormat2_D, (f) => stravnectx.ChipImportFormat2_D = f);
            ChipImport3_D = new ChipImportVM(() => stravnectx.ChipImportFormat3_D, (f) => stravnectx.ChipImportFormat3_D = f);
        }

        public RelayCommand SelectFile
        {
            get
            {
                // A new command object is built on every read of this property.
                return new RelayCommand(() =>
                {
                    var dlg = new OpenFileDialog();
                    dlg.CheckFileExists = true;
                    dlg.Filter = "Soubory DBF (*.dbf)|*.dbf|Všechny soubory (*.*)|*.*";
                    string dbfdir = null;
                    try
                    {
                        // GetDirectoryName or GetFullPath can throw on an odd path, e.g. a bare
                        // "data.dbf" gives an empty directory that GetFullPath rejects; the catch
                        // leaves dbfdir null, and Directory.Exists(null) is false, so no initial
                        // directory is set.
                        dbfdir = stravnectx.DBFFile == null ? null : Path.GetFullPath(Path.GetDirectoryName(stravnectx.DBFFile));
                    }
                    catch
                    { }
                    if (Directory.Exists(dbfdir))
                    {
                        dlg.InitialDirectory = dbfdir;
                    }
                    try
                    {
                        // Path.GetFileName can throw on invalid path characters; the catch then
                        // leaves the dialog with no preset name.
                        dlg.FileName = Path.GetFileName(stravnectx.DBFFile);
                    }
                    catch
                    { }
                    // ShowDialog returns a nullable bool, so only an explicit OK stores the path,
                    // and cancelling keeps the old setting.
                    if (dlg.ShowDialog() == true)
                    {
                        stravnectx.DBFFile = dlg.FileName;
                    }
                });
            }
        }

        public RelayCommand ImportPeopleCommand
        {
            get
            {
                // The command is enabled only with a non-empty path and both DefaultTeam and
                // DiscardedTeam set; whether the file exists is checked later, inside
                // ImportPeople.
                return new RelayCommand(
                    () => ImportPeople(), 
                    () => !string.IsNullOrEmpty(stravnectx.DBFFile) && stravnectx.DefaultTeam != null && stravnectx.DiscardedTeam!=null);
            }
        }

        public IEnumerable<team> AvailableTeams
        {
            get
            {
                // Teams are sorted by name and materialized into a new list on every read.
                return dbctx.teams.OrderBy((t) => t.name).ToList();
            }
        }

        public static KeyValueList<ChipImportFormat, string> ChipImportFormats
        {
            get;
        }

        /// <summary>
        /// Offers only the two MIVEZO chip formats for selection. The list is shared by all instances.
        /// </summary>
        static Stravne5ImportVM()
        {
            KeyValueList<ChipImportFormat, string> l = new KeyValueList<ChipImportFormat, string>();
            l.Add(ChipImportFormat.VISEMChip, "MIVEZO EM");
            l.Add(ChipImportFormat.MIVEZONormalChip, "MIVEZO obecný");
            ChipImportFormats = l;
        }

        public void ImportPeople()
        {
            // File.Exists is also false for a null or empty path, so calling this public method
            // without a file shows this message instead of importing.
            if (!File.Exists(stravnectx.DBFFile))
            {
                MessageBox.Show("Soubor " + stravnectx.DBFFile + " nebyl nalezen!");
                return;
            }
            var l = Stravne5Import.ImportPeople(stravnectx,true);
            // A null result shows nothing; otherwise the summary is shown and only a Yes answer
            // generates and opens the detailed report.
            if (l != null && MessageBox.Show(l.Summary + "\nPřejete si zobrazit detailní zprávu o importu?", "Import osob byl dokončen", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                ReportViewDialog.Show(l.GenerateReport());
            }
        }
    }
}
