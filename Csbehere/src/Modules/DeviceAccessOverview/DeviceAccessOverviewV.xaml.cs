/*
 * View for the device access overview; once its XAML is loaded it binds itself to a new
 * DeviceAccessOverviewVM.
 */
using System.Windows.Controls;

namespace Csbehere.Modules.DeviceAccessOverview
{
    /// <summary>
    /// Interaction logic for DeviceAccessOverviewV.xaml
    /// </summary>
    [DeviceAccessOverviewModuleInfo]
    public partial class DeviceAccessOverviewV : UserControl
    {
        public DeviceAccessOverviewV()
        {
            InitializeComponent();
            this.DataContext = new DeviceAccessOverviewVM();
        }
    }
}
