/*
 * Lists shift plans in a grid and lets the user delete them after a confirmation. The list view
 * model loads every plan together with its weeks from a short-lived database context. It then
 * orders the plans by name. Its base class takes the single-plan editor view and its view model as
 * type arguments.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Data.Entity;
using JalnoTro;
using Csbehere.Utils;
using Lantavex.UI.Desktop;
using Csbehere.CommonControls;

namespace Csbehere.Modules.AdvancedSchedules
{
    /// <summary>
    /// Registers the shift plan module in the tree under time data, allowing full and read-only
    /// access and no sub-rights.
    /// </summary>
    internal class AdvancedSchedulesModuleInfo : ModuleInfoAttribute
    {
        public AdvancedSchedulesModuleInfo() : base("Shift plans", TreePositions.BazovaData.Cas, Properties.Labels.SmenovePlany, AccessLevelNames.FullAndReadOnly, (Dictionary<string, string>)null) { }
    }

    [AdvancedSchedulesModuleInfo]
    public partial class AdvancedSchedulesV
    {
        public AdvancedSchedulesV()
        {
            InitializeComponent();
            DataContext = new AdvancedSchedulesVM(maingrid);
        }
    }

    /// <summary>
    /// The type arguments pair the entity with the editor view and view model used for one plan.
    /// </summary>
    public class AdvancedSchedulesVM : TableVMBase<advancedschedule, AdvancedScheduleV, AdvancedScheduleVM>
    {
        public AdvancedSchedulesVM(DataGrid maingrid) : base(maingrid) {}

        protected override void FillItems()
        {
            // The context is disposed when FillItems returns, so the loaded plans are no longer
            // tracked by it.
            using (var dbctx = new CsbehereDbContext())
            {
                // Weeks and their week schedules are loaded eagerly so the grid can show them
                // after the context is disposed.
                Items = new ObservableCollection<advancedschedule>(dbctx.advancedschedules.Include(adv => adv.advancedscheduleweeks).Include(adv => adv.advancedscheduleweeks.Select(asw => asw.weekschedule)).OrderBy(adv => adv.name));
            }
        }

        protected override string GenericTitle => "Směnové plány";

        /// <summary>
        /// Only a Yes answer allows the delete; e.g. selecting plans A and B asks about "A, B".
        /// </summary>
        protected override bool DeleteWarning() => MessageBox.Show("Opravdu si přejete odstranit směnový/é plán/y " + string.Join(", ", SelectedItemsTyped.Select(i => i.name)) + "?",
                                                                             "Odstranění směnového plánu",
                                                                             MessageBoxButton.YesNo,
                                                                             MessageBoxImage.Exclamation) == MessageBoxResult.Yes;
    }
}
