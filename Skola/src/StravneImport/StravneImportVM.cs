/*
 * View model for the Stravné 4 integration screen, built over a StravneCtx made from the inherited
 * database context. It lets the user pick the DBF file through a dialog and run the people import
 * once a path and a default team are set. The import summary is then shown, with an option to open
 * a detailed report. It has no chip format editors of its own, only the shared list of offered
 * formats.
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
    class StravneImportVM : DBBasedVM_WithNotifications
    {
        /// <summary>
        /// Titulek okna
        /// </summary>
        public override string TabTitle
        {
            get
            {
                return "Integrace systému Stravné 4";
            }
        }

        public StravneCtx stravnectx
        {
            get;
        }

        public StravneImportVM()
        {
            stravnectx = new StravneCtx(dbctx);
        }
        /// <summary>
        /// The command parameter is ignored; a new command object is built on every read.
        /// </summary>
        public RelayCommand<object> SelectFile
        {
            get
            {
                return new RelayCommand<object>((o) =>
                {
                    var dlg = new OpenFileDialog();
                    dlg.CheckFileExists = true;
                    dlg.Filter = "Soubory DBF (*.dbf)|*.dbf|Všechny soubory (*.*)|*.*";
                    try
                    {
                        dlg.FileName = Path.GetFileName(stravnectx.DBFFile);
                    }
                    catch
                    { }                    
                    // The directory is resolved only when both the path and its directory part are
                    // non-empty, so a bare name such as "data.dbf" yields null and the dialog
                    // opens without an initial directory.
                    var dbfdir = string.IsNullOrEmpty(stravnectx.DBFFile) || string.IsNullOrEmpty(Path.GetDirectoryName(stravnectx.DBFFile)) ? null : Path.GetFullPath(Path.GetDirectoryName(stravnectx.DBFFile));
                    if (Directory.Exists(dbfdir))
                    {
                        try
                        {
                            dlg.InitialDirectory = dbfdir;
                        }
                        catch
                        { }
                    }
                    // Only an explicit OK from the dialog stores the chosen path; cancelling keeps
                    // the old setting.
                    if (dlg.ShowDialog() == true)
                    {
                        stravnectx.DBFFile = dlg.FileName;
                    }
                });
            }
        }

        public RelayCommand<object> ImportPeopleCommand
        {
            get
            {
                // The command is enabled once a non-empty path and a DefaultTeam are set; the
                // file's existence is checked only inside ImportPeople.
                return new RelayCommand<object>(
                    (o) => ImportPeople(), 
                    (o) => !string.IsNullOrEmpty(stravnectx.DBFFile) && stravnectx.DefaultTeam != null);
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
        /// Runs once per type, so all instances share one list offering only the two MIVEZO chip
        /// formats.
        /// </summary>
        static StravneImportVM()
        {
            KeyValueList<ChipImportFormat, string> l = new KeyValueList<ChipImportFormat, string>();
            l.Add(ChipImportFormat.VISEMChip, "MIVEZO EM");
            l.Add(ChipImportFormat.MIVEZONormalChip, "MIVEZO obecný");
            ChipImportFormats = l;
        }

        public void ImportPeople()
        {
            // File.Exists is also false for a null or empty path, so a direct call without a file
            // shows this message and returns.
            if (!File.Exists(stravnectx.DBFFile))
            {
                MessageBox.Show("Soubor " + stravnectx.DBFFile + " nebyl nalezen!");
                return;
            }
            var l = ImportExportLib.Stravne.StravneImport.ImportPeople(stravnectx,true);
            // A null result shows nothing; otherwise the summary is shown, and only a Yes answer
            // generates and opens the detailed report.
            if (l != null && MessageBox.Show(l.Summary + "\nPřejete si zobrazit detailní zprávu o importu?", "Import osob byl dokončen", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                ReportViewDialog.Show(l.GenerateReport());
            }
        }
    }
}
