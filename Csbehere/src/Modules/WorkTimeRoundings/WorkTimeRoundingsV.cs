/*
 * Shows work-time roundings in a table. The view builds its view model over its main grid, and the
 * view model loads the rows sorted by name and asks for confirmation before deleting.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Csbehere.Utils;
using Lantavex.UI.Desktop;
using JalnoTro;
using CSBeHereEFPlus;
using Csbehere.Properties;
using System.Data.Entity;

namespace Csbehere.Modules.WorkTimeRoundings
{
    [WorkTimeRoundingsModuleInfo]
    public partial class WorkTimeRoundingsV : UserControl
    {

        public WorkTimeRoundingsV()
        {
            InitializeComponent();
            // The view model is created after InitializeComponent because the grid it needs is
            // built from the XAML there.
            DataContext = new WorkTimeRoundingsVM(maingrid);
        }
    }
    public class WorkTimeRoundingsVM : TableVMBase<worktimerounding, WorkTimeRoundingV, WorkTimeRoundingVM>
    {
        protected override string GenericTitle { get; } = "Zaokrouhlování směn";

        public WorkTimeRoundingsVM(DataGrid maingrid) : base(maingrid)
        {
        }
        protected override bool DeleteWarning()
        {
            // Deletion goes ahead only on a Yes answer, and the prompt lists the names of all
            // selected items separated by commas.
            return MessageBox.Show("Vážně si přejete odstranit zaokrouhlení směny " + string.Join(", ", SelectedItemsTyped.Select(i => i.name)) + "?", "Odstranění zaokrouhlení směny", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes;
        }

        protected override void FillItems()
        {
            using (var dbctx = new CsbehereDbContext())
            {
                // The query is enumerated into the collection inside the using block so the rows
                // are read before the context is disposed.
                Items = new System.Collections.ObjectModel.ObservableCollection<worktimerounding>(dbctx.worktimeroundings.OrderBy(wtr => wtr.name));
            }
        }
    }
}
