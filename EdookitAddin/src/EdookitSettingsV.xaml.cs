/*
 * Provides the Edookit integration settings screen and the two manual actions behind its commands.
 * The view creates its view model, which wraps the base database context in an EdookitCtx holding
 * connection and import settings and loads the teams and person groups sorted by name. Import
 * reads classes first, because students are resolved against the class map, then students and
 * staff, asks for confirmation when any data warnings come back, shows a CoursePersongroupMap
 * dialog for the class abbreviations, and finally calls ImportPeople. Export sends authentications
 * through EdookitExport and reports how many were sent. Both actions stop at once when
 * TestSettings finds connection data missing.
 */
using Lantavex.UI.Desktop;
using Csbehere;
using Csbehere.Modules;
using Csbehere.Properties;
using Csbehere.Reports;
using Csbehere.View.ExceptionViewer;
using JalnoTro;
using CSBeHereReports;
using CSBeHereReports.Reports;
using ImportExportLib;
using ImportExportLib.Edookit;
using static ImportExportLib.Import;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace EdookitAddin
{
    internal class EdookitSettingsModuleInfo : ModuleInfoAttribute
    {
        /// <summary>
        /// Registers the settings view under the add-ins tree position with simple access level, so
        /// GetModulesInAssembly can pick it up.
        /// </summary>
        public EdookitSettingsModuleInfo() : base("EdookitSettings", TreePositions.Addiny, Labels.EdookitNastaveni, AccessLevelNames.Simple, null) { }
    }

    [EdookitSettingsModuleInfo()]
    public partial class EdookitSettingsV : UserControl
    {
        public EdookitSettingsV()
        {
            InitializeComponent();
            // The view model is created here, so the view never shares its state with another
            // instance.
            this.DataContext = new EdookitSettingsVM();
        }

        /// <summary>
        /// PasswordBox.Password cannot be data-bound in WPF, so each change is copied into the
        /// context by hand.
        /// </summary>
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            (this.DataContext as EdookitSettingsVM).edookitctx.APIPassword = (sender as PasswordBox).Password;
        }
    }

    class EdookitSettingsVM : DBBasedVM_WithNotifications
    {
        public override string TabTitle => "Integrace systému Edookit";
        /// <summary>
        /// Settings object edited by the view; built on the same dbctx as the lists below.
        /// </summary>
        public EdookitCtx edookitctx { get; }
        public List<team> AllTeams { get; }
        public List<persongroup> AllPersonGroups { get; }

        /// <summary>
        /// Each read of this property builds a new command object; it only starts the import.
        /// </summary>
        public Lantavex.UI.Generic.RelayCommand<object> SyncCommand => new Lantavex.UI.Generic.RelayCommand<object>(o =>
        {
            Importuj();
        });

        public Lantavex.UI.Generic.RelayCommand<object> ExportPresenceCommand => new Lantavex.UI.Generic.RelayCommand<object>(o =>
        {
            Exportuj();
        });


        /// <summary>
        /// Choices for the chip format setting, filled once by the static constructor.
        /// </summary>
        public static Lantavex.Base.KeyValueList<ChipImportFormat, string> ChipImportFormats { get; }

        static EdookitSettingsVM()
        {
            var ChipImportFormats = new Lantavex.Base.KeyValueList<ChipImportFormat, string>();
            ChipImportFormats.Add(ChipImportFormat.MIVEZO_EM, "MIVEZO EM");
            ChipImportFormats.Add(ChipImportFormat.MIVEZO, "MIVEZO obecný");
            ChipImportFormats.Add(ChipImportFormat.EEM, "Písmeno E + EM číslo čipu");
            EdookitSettingsVM.ChipImportFormats = ChipImportFormats;
        }

        public EdookitSettingsVM()
        {
            this.edookitctx = new EdookitCtx(base.dbctx);
            this.AllTeams = dbctx.teams.OrderBy(t => t.name).ToList();
            this.AllPersonGroups = dbctx.persongroups.OrderBy(pg => pg.name).ToList();
        }


        private bool TestSettings()
        {
            if (!edookitctx.ConnectionFilled())
            {
                MessageBox.Show("Chybí přihlašovací údaje k systému Edookit");
                return false;
            }
            return true;
        }

        /// <summary>
        /// async void, so any exception not caught below is not returned to a caller; each remote
        /// step therefore shows its own error and returns.
        /// </summary>
        private async void Importuj()
        {
            if (!TestSettings()) { return; }

            // Class list is loaded first because ImportZaku needs the key-to-abbreviation map.
            Dictionary<int, string> trida_map;
            {
                IEnumerable<EdookitImport.Trida> tridy;
                try
                {
                    tridy = await EdookitImport.ImportTrid(edookitctx);
                }
                catch (Exception e)
                {
                    new ExceptionViewer("tridy - neslo to", e).ShowDialog();
                    return;
                }
                // ToDictionary throws on a repeated PkTrida key, and this line is outside the try.
                trida_map = tridy.ToDictionary(t => t.PkTrida, t => t.Zkratka);
            }

            IEnumerable<EdookitImport.Zak> zaci;
            IEnumerable<string> varovanizaci;
            IEnumerable<EdookitImport.Pracovnik> pracovnici;
            IEnumerable<string> varovanipracovn;
            try
            {
                (zaci, varovanizaci) = await EdookitImport.ImportZaku(edookitctx, trida_map);
            }
            catch (Exception e)
            {
                new ExceptionViewer("zaci - neslo to", e).ShowDialog();
                return;
            }

            try
            {
                (pracovnici, varovanipracovn) = await EdookitImport.ImportPracovniku(edookitctx);
            }
            catch (Exception e)
            {
                new ExceptionViewer("pracovnici - neslo to", e).ShowDialog();
                return;
            }

            // Student warnings come before staff warnings; the import pauses only when this list
            // is non-empty.
            var varovani = varovanizaci.Concat(varovanipracovn).ToList();
            if (varovani.Any())
            {
                var report = new LogReport() { Title = "Problémy s daty, přesto importovat?" };
                foreach (var varovaní in varovani)
                {
                    report.AddMessage(varovaní, null);
                }
                var reportV = new CancellableReportViewer();
                // A false result means the user declined, so nothing is imported.
                if (!reportV.Execute(report))
                {
                    return;
                }
            }

            //open view for course settings
            var courses = new HashSet<string>(trida_map.Select(t => t.Value));
            var cpmVM = new CoursePersongroupMapVM(courses);
            // Closing the window without a true dialog result cancels the whole import.
            var dialog = new Window() { Content = new CoursePersongroupMap(), DataContext = cpmVM, Width = 300, Height = 350 };

            bool? result = dialog.ShowDialog();
            if (result != true)
            {
                return;
            }

            // Only records with AktivniEvidence set are passed, students first and then staff;
            // chips are imported only when DoImportKeys is on, and the obligatory group is taken
            // from ObligatoryButEmptyPersonGroup, or null when none is chosen.
            var log = ImportPeople(zaci.Where(z => z.AktivniEvidence).Cast<IPerson>().Concat(pracovnici.Where(p => p.AktivniEvidence).Cast<IPerson>()), new ImportOptions()
            {
                ImportChip = this.edookitctx.DoImportKeys,
            }, obligatoryTeamId: null, obligatoryPeopleGroupId: this.edookitctx.ObligatoryButEmptyPersonGroup?.persongroupid, MissingCourseHandlingStrategy.OnlyAddNewOnes, forceReoverwrite: true);


            // Answering Yes opens the detailed report built from the same log.
            if (MessageBox.Show(log.Summary + "\nPřejete si zobrazit detailní zprávu o importu?", "Import osob ze systému Edookit byl dokončen", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                ReportViewDialog.Show(log.GenerateReport());
            }
        }

        /// <summary>
        /// Also async void; a failure in the export call is shown in an ExceptionViewer and ends
        /// the action.
        /// </summary>
        private async void Exportuj()
        {
            if (!TestSettings()) { return; }

            authenticationexport export;
            try
            {
                // The logged-in person's id is passed along with the settings to the export.
                export = await EdookitExport.ExportPruchodu(this.edookitctx, App.LoggedPersonId);
            }
            catch (Exception e)
            {
                new ExceptionViewer("Chyba při exportu", e).ShowDialog();
                return;
            }

            // A null result is reported as nothing found to export rather than as an error.
            if (export is null)
            {
                MessageBox.Show("Nenalezen žádný průchod k exportu");
            }
            else
            {
                MessageBox.Show($"Exportováno {export.authentications.Count} průchodů");
            }
        }
    }
}
