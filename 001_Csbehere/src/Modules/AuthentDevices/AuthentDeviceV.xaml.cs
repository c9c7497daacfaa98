using Lantavex.UI.Desktop;
using JalnoTro;
using Csbehere.Dialogs;
using System.Collections.ObjectModel;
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

        /// <summary>
        /// The dialog edits a copy, so Cancel leaves the device's activities as they were.
        /// </summary>
        private void EditActivities_Click(object sender, RoutedEventArgs e)
        {
            var vm = (AuthentDeviceVM)DataContext;
            var selected = new ObservableCollection<activity>(vm.DevActivities);
            if (new SelectAndOrderActivities { Owner = Window.GetWindow(this) }.Execute(vm.AllActivities, selected))
            {
                vm.DevActivities.Clear();
                foreach (var a in selected) vm.DevActivities.Add(a);
            }
        }
    }
}
