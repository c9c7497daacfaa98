/*
 * Registers an integration module whose WPF control imports people from the Škola Online (SOL)
 * service and exports authentications to it. SolIntegrationManagementVM builds one SolDBCtx from
 * its inherited dbctx and shares it with SolImportPeopleVM, and the control's password box writes
 * into that same context. The import command runs in order: check the connection, read persons,
 * stop if none came back, let the user map them to person groups in a modal dialog, import, then
 * offer a report. The export command sends authentications from a start date that is DaysToExport
 * days before today. SolModules asks ModuleInfoAttribute for the module types of this assembly,
 * and SolImportPeopleVM reads and caches sorted teams and person groups.
 */
using Lantavex.Base;
using MilaLio;
using MilaLio.Scheduling;
using Csbehere.Modules;
using CSBeHereReports;
using JalnoTro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Lantavex.UI.Generic;
using Csbehere.Properties;
using Lantavex.UI.Desktop;
using System.Windows;
using Csbehere;
using Csbehere.AddInInterfaces;
using System.Linq.Expressions;
using static MilaLio.Scheduling.Jobs.SolExportAuthenticationsJob;
using ImportExportLib.Sol;
using ImportExportLib;
using CSBeHereSOL;

namespace SolAddin
{
    #region Integration management
    
    /// <summary>
    /// Registration data for the module: the control type's name, tree position, label and Simple
    /// access level, applied to SolIntegrationManagement below.
    /// </summary>
    class SolIntegrationManagementModuleInfo : ModuleInfoAttribute
    {
        public SolIntegrationManagementModuleInfo() : base(
            nameof(SolIntegrationManagement),
            TreePositions.Addiny,
            Labels.IntegraceSkolaOnline,
            AccessLevelNames.Simple
            )
        { }
    }

    [SolIntegrationManagementModuleInfo]
    public partial class SolIntegrationManagement : UserControl
    {
        public SolIntegrationManagement()
        {
            InitializeComponent();

            DataContext = new SolIntegrationManagementVM();
        }

        /// <summary>
        /// The password is copied into the shared context on every change, because
        /// PasswordBox.Password is not a dependency property and cannot be data-bound.
        /// </summary>
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ((SolIntegrationManagementVM)DataContext).soldbctx.APIPassword = ((PasswordBox)sender).Password;
        }
    }

    public class SolIntegrationManagementVM : DBBasedVM
    {
        public SolIntegrationManagementVM()
        {
            // The SOL context wraps the dbctx inherited from DBBasedVM, and the import view model
            // gets this same instance, so settings and the password are seen by both.
            soldbctx = new SolDBCtx(dbctx);
            ImportPeople = new SolImportPeopleVM(soldbctx);
        }

        public override string TabTitle { get { return "Integrace Škola Online"; } }

        public SolDBCtx soldbctx { get; }

        public SolImportPeopleVM ImportPeople { get; }

        RelayCommand<object> _importPersonsCommand;
        public RelayCommand<object> ImportPersonsCommand
        {
            get
            {
                // The command is built on first read and cached in the field, so every binding
                // gets the same instance.
                return _importPersonsCommand ?? (_importPersonsCommand = new RelayCommand<object>(_ =>
                {
                    var CT = SolFunctions.EnsureConnectionInformation(soldbctx);
                    if (!CT.success)
                    {
                        System.Windows.MessageBox.Show(CT.message);
                        return;
                    }

                    var VT = SolFunctions.ReadPersons(soldbctx);
                    // An empty result stops before the mapping dialog, and the message cannot tell
                    // a filter matching nothing apart from a failed SOL call.
                    if (VT.Count() == 0)
                    {
                        System.Windows.MessageBox.Show("Nebyly importovány žádné záznamy. To může být způsobeno, že filtru " +
                            "neodpovídají žádné záznamy a nebo chybou volání služby SOL.");
                        return;
                    }
                    var CPM = SolFunctions.CreatePersongroupMap(VT);

                    var win = new Window() { Content = new ImportExportLib.CoursePersongroupMap(), DataContext = CPM, Width = 300, Height=350 };
                    // GetValueOrDefault(false) turns a closed or cancelled dialog (null or false)
                    // into an abort, so nothing is imported unless the user confirms the mapping.
                    if (!win.ShowDialog().GetValueOrDefault(false)) return;

                    var CT2 = SolFunctions.ImportPeople(soldbctx, VT, CPM,true);
                    BHReportBase report = CT2.report;
                    if (System.Windows.MessageBox.Show(
                            report.Summary + "\nPřejete si zobrazit detailní zprávu o importu?",
                            "Import osob ze systému Škola Online by dokončen",
                            MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                        ReportViewDialog.Show(report);
                }, _ =>
                {
                    // CanExecute: import is offered only while the context reports HasTeams.
                    return soldbctx.HasTeams;
                }));
            }
        }

        RelayCommand<object> _exportPresenceCommand;

        public RelayCommand<object> ExportPresenceCommand
        {
            get
            {
                return _exportPresenceCommand ?? (_exportPresenceCommand = new RelayCommand<object>(_ =>
                {
                    // The start is midnight today minus DaysToExport, e.g. on the 10th with
                    // DaysToExport 3 it is the 7th at 00:00. The logged-in person's id is passed
                    // last.
                    var (success, message) = SolFunctions.ExportAuthentications(soldbctx,
                        DateTime.Today.AddDays(-soldbctx.DaysToExport),
                        null, App.LoggedPersonId);
                    // The returned message is shown either way, and a failure also gets an error
                    // caption and icon.
                    if (success)
                    {
                        System.Windows.MessageBox.Show(message);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show(message,"Chyba při exportu",MessageBoxButton.OK,MessageBoxImage.Hand);
                    }
                }));
            }
        }
    }

    public class SolModules : IModuleOwner
    {
        public IEnumerable<Type> Modules
        {
            get
            {
                return ModuleInfoAttribute.GetModulesInAssembly(System.Reflection.Assembly.GetExecutingAssembly());
            }
        }
    }
    #endregion

    #region SOL downalods

    #region Download people
    public class SolImportPeopleVM
    {
        public SolImportPeopleVM(SolDBCtx asoldbctx)
        {
            soldbctx = asoldbctx;
        }

        public SolDBCtx soldbctx { get; }

        private List<team> _teams;

        public List<team> AllTeams
        {
            get
            {
                // Teams are loaded once on first read, ordered by name, so later database changes
                // appear only in a new view model.
                return _teams ?? (_teams = soldbctx.dbctx.teams.OrderBy(t => t.name).ToList());
            }
        }

        private List<persongroup> _persongroups;

        public List<persongroup> AllPersonGroups
        {
            get
            {
                return _persongroups ?? (_persongroups = soldbctx.dbctx.persongroups.OrderBy(pg => pg.name).ToList());
            }
        }

        /// <summary>
        /// A static list shared by every instance, pairing two chip import formats with their
        /// display labels.
        /// </summary>
        public static KeyValueList<ChipImportFormat, String> ChipImportFormats
        { get; } = new KeyValueList<ChipImportFormat, string>()
        {
            {ChipImportFormat.MIVEZO_EM,"MIVEZO EM" }, {ChipImportFormat.MIVEZO2,"MIVEZO obecný" }
        };

    }
    #endregion
    #endregion
}
