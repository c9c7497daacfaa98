/*
 * The week schedules list view. It creates its view model from the inner grid of the
 * maingridandstats control.
 */
using Csbehere.CommonControls;

using System.Windows.Controls;

namespace Csbehere.Modules.WeekShedules
{
    /// <summary>
    /// Interaction logic for WeekSchedulesV.xaml
    /// </summary>
    [WeekSchedulesModuleInfo]
    public partial class WeekSchedulesV : UserControl
    {
        public WeekSchedulesV()
        {
            InitializeComponent();
            // Runs after InitializeComponent, because maingridandstats exists only once the XAML
            // has loaded.
            DataContext = new WeekSchedulesVM(maingridandstats.InnerGrid);
        }
    }
}
