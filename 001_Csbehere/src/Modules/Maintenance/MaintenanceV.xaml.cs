using System.Windows.Controls;
using Csbehere.Modules;

namespace Csbehere.Modules.Maintenance
{
    [MaintenanceModuleInfo]
    public partial class MaintenanceV : UserControl
    {
        public MaintenanceV()
        {
            InitializeComponent();
            // The view model is created after InitializeComponent, so XAML bindings resolve
            // against it.
            DataContext = new MaintenanceVM();
        }
    }
}
