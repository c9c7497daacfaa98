/*
 * View model for the EduPage settings tab. It wraps the inherited dbctx in an EduPageCtx and loads
 * name-sorted team and person-group lists for selection. The import command checks the settings,
 * reads base data, and asks the user to map classes to person groups. It then builds persons, lets
 * the user accept or reject warnings, imports the people and offers a report. The export command
 * sends passages and reports their count, and both commands show errors in an exception viewer.
 */
using Csbehere;
using Csbehere.Modules;
using Lantavex.UI.Generic;
using System;
using System.Linq;
using System.Windows;
using System.Collections.Generic;
using CSBeHereEduPage;
using JalnoTro;
using CSBeHereReports;
using CSBeHereReports.Reports;
using ImportExportLib;
using static ImportExportLib.Import;
using Lantavex.Base;
using Csbehere.Reports;

namespace EduPageAddin
{
    internal class EduPageSettingsVM : DBBasedVM_WithNotifications
    {
        public override string TabTitle => "Integrace systému EduPage";
        public EduPageCtx edupagectx { get; }
        public List<team> AllTeams { get; }

        public List<persongroup> AllPersonGroups { get; }

        /// <summary>
        /// Each read builds a new RelayCommand, and Importuj is async void, so its exceptions must
        /// be caught inside it.
        /// </summary>
        public RelayCommand SyncCommand { get { return new RelayCommand(() => Importuj()); } }
        public RelayCommand ExportPresenceCommand { get { return new RelayCommand(() => Exportuj()); } }
        /// <summary>
        /// Filled once by the static constructor; each entry pairs a ChipImportFormat with its
        /// display text.
        /// </summary>
        public static KeyValueList<ChipImportFormat, string> ChipImportFormats { get; }


        static EduPageSettingsVM()
        {
            KeyValueList<ChipImportFormat, string> l = new KeyValueList<ChipImportFormat, string>();
            l.Add(ChipImportFormat.MIVEZO_EM, "MIVEZO EM");
            l.Add(ChipImportFormat.BarCode, "MIVEZO obecný");
            l.Add(ChipImportFormat.E_EM, "Písmeno E + EM číslo čipu");
            ChipImportFormats = l;
        }

        public EduPageSettingsVM()
        {
            // EduPageCtx shares the same dbctx, so the settings and the lists below come from one
            // context.
            edupagectx = new EduPageCtx(dbctx);
            // Loaded once at construction, so teams or groups added later appear only in a new
            // instance.
            AllTeams = dbctx.teams.OrderBy(t => t.name).ToList();
            AllPersonGroups = dbctx.persongroups.OrderBy(pg => pg.name).ToList();
        }

        private bool TestSettings()
        {
            // Only null is rejected here; an empty string passes.
            if (edupagectx.apikey == null)
            {
                MessageBox.Show("Chybí API KEY");
                return false;
            }
            if (edupagectx.edupage_name == null)
            {
                MessageBox.Show("Chybí edupage_name");
                return false;
            }
            return true;
        }

        private async void Importuj()
        {
            if (!TestSettings()) return;
            // Both teams are checked in turn, and the first one missing shows a message and stops
            // the import.
            if (edupagectx.StudentsTeam == null)
            {
                MessageBox.Show("Chybí kategorie studenti");
                return;
            }
            if (edupagectx.TeachersTeam == null)
            {
                MessageBox.Show("Chybí kategorie učitelé");
                return;
            }


            try
            {
            // The whole sequence sits inside try, so failures in reading, mapping or importing
            // reach the exception viewer instead of escaping an async void.
            basedata bd = await EduPageAccess.ReadBaseData(edupagectx);
            {
                // Class names go into a HashSet, so duplicate names collapse to one entry.
                CoursePersongroupMapVM vm = new CoursePersongroupMapVM(new HashSet<string>(bd.classes.Select(t => t.name)));
                Window cpmp = new Window() { Content = new CoursePersongroupMap(), DataContext = vm, Width = 300, Height = 350 };

                // ShowDialog returns a nullable bool, so both false and null abort the import
                // before any person is written.
                if (cpmp.ShowDialog() != true)
                    return;
            }

            (IEnumerable<IPerson> students, IEnumerable<string> warnings) = EduPageImport.GetPersons(edupagectx, bd);

            // ToList evaluates the sequence once for ImportPeople.
            List<IPerson> peopleInXML = students.ToList();

            // Warnings alone don't block the import; the user reviews them and cancelling ends the
            // run.
            if (warnings.Any())
            {
                LogReport lr = new LogReport() { Title = "Problémy s daty, přesto importovat?" };
                foreach (string s in warnings)
                    lr.AddMessage(s);
                if (!new CancellableReportViewer().Execute(lr))
                    return;
            }

            // Chips are imported only if DoImportKeys is set, a null group passes through as null,
            // and missing courses use the NewDummy strategy.
            ImportLog l = ImportPeople(peopleInXML,
                new ImportOptions() { ImportChip = edupagectx.DoImportKeys },
                null,
                edupagectx.ObligatoryButEmptyPersonGroup?.persongroupid,
                MissingCourseHandlingStrategy.NewDummy,
                true);

            // The summary is always shown, but the detailed report only on Yes.
            if (MessageBox.Show(l.Summary + "\nPřejete si zobrazit detailní zprávu o importu?", "Import osob ze systému EduPage byl dokončen", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                ReportViewDialog.Show(l.GenerateReport());
            }
            catch (Exception ex)
            {
                Csbehere.View.ExceptionViewer.ExceptionViewer ev = new Csbehere.View.ExceptionViewer.ExceptionViewer("Chyba při importu", ex);
                ev.ShowDialog();
            }
        }

        private async void Exportuj()
        {
            if (!TestSettings()) return;
            authenticationexport ae = null;
            try
            {
                ae = await EduPageExport.ExportPruchodu(edupagectx, App.LoggedPersonId);
            }
            catch (Exception ex)
            {
                Csbehere.View.ExceptionViewer.ExceptionViewer ev = new Csbehere.View.ExceptionViewer.ExceptionViewer("Chyba při exportu", ex);
                ev.ShowDialog();
                // Returning here means the null check below sees only exports that finished.
                return;
            }
            // A null result means there was nothing to export; otherwise the authentications count
            // is shown.
            if (ae == null)
                MessageBox.Show("Nenalezen žádný průchod k exportu");
            else
                MessageBox.Show($"Exportováno {ae.authentications.Count} průchodů");
        }
    }
}
