/*
 * Code-behind for a device detail view. Its button handler starts in-place editing of activities,
 * passing the view model's full activity list and the device's activities.
 */
using Lantavex.UI.Desktop;
using Csbehere.Dialogs;
using System.Windows;

namespace Csbehere.Modules.AuthentDevices
{
    public partial class AuthentDeviceV : UserControlBase
    {
        /// <summary>
        /// Detail view for one device.
        /// </summary>
        public AuthentDeviceV()
        {
            InitializeComponent();
        }

        private void EditActivities_Click(object sender, RoutedEventArgs e)
        {
            // The cast throws if DataContext holds another type, and a null context fails when its
            // properties are read.
            var vm = (AuthentDeviceVM)DataContext;
            SelectAndOrderActivities.EditInPlace(this, vm.AllActivities, vm.DevActivities);
        }
    }
}
