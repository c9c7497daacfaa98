/*
 * Edits one device group. The view passes the view model's full and selected activity lists to
 * SelectAndOrderActivities.EditInPlace. The view model loads its lists from the database on first
 * read and then keeps them: devices outside the group, activities marked for pass presence, and
 * the activities already linked to the group. MoveHere moves a device into the group. Save
 * rebuilds the group's activity links in list order before the base save runs.
 */
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;
using JalnoTro;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Csbehere.Utils;
using Csbehere.Dialogs;
using System.Windows;

namespace Csbehere.Modules.DeviceGroups
{
    /// <summary>
    /// Interakční logika pro DeviceGroupV.xaml
    /// </summary>
    public partial class DeviceGroupV : UserControlBase
    {
        public DeviceGroupV()
        {
            InitializeComponent();
        }

        private void EditActivities_Click(object sender, RoutedEventArgs e)
        {
            // DataContext is cast directly, so it must hold a DeviceGroupVM or the click throws
            // InvalidCastException.
            var vm = (DeviceGroupVM)DataContext;
            SelectAndOrderActivities.EditInPlace(this, vm.AllActivities, vm.DevActivities);
        }
    }

    public class DeviceGroupVM : ItemVMBase<devicegroup>
    {
        private ObservableCollection<authentdevice> _notGroupDeviceDevices;
        private ObservableCollection<activity> _allActivities;
        private ObservableCollection<activity> _devActivities;
        private RelayCommand<authentdevice> _moveHere;

        public ICollection<authentdevice> NotGroupDeviceDevices
        {
            get
            {
                // The query runs once, and its result is cached; devices moved in later are
                // removed from this same collection by MoveHere.
                if (_notGroupDeviceDevices == null)
                    _notGroupDeviceDevices = dbctx.authentdevices.Where(a => a.devicegroupid != CurrentItem.devicegroupid).ToObservableCollection();
                return _notGroupDeviceDevices;
            }
        }
        /// <returns>Všechny činnosti pro které se má poskytnout přístup</returns>
        public ObservableCollection<activity> AllActivities => _allActivities ?? (_allActivities = dbctx.activities.Where(a => a.passpresence == true).OrderBy(a => a.name).ToObservableCollection());
        /// <returns>Činnosti vybrané pro aktuální skupinu zařízení</returns>
        public ObservableCollection<activity> DevActivities => _devActivities ?? (_devActivities = CurrentItem.devgroupactivities.Select(d => d.activity).ToObservableCollection());
        /// <returns>Přesunutí zařízení do aktualní skupny</returns>
        public RelayCommand<authentdevice> MoveHere => _moveHere ?? (_moveHere = new RelayCommand<authentdevice>(ad =>
                                                                                        {
                                                                                            CurrentItem.authentdevices.Add(ad);
                                                                                            // This uses the field, not the property, so the
                                                                                            // command relies on NotGroupDeviceDevices having
                                                                                            // been read first, normally through the view's
                                                                                            // binding.
                                                                                            _notGroupDeviceDevices.Remove(ad);
                                                                                        }));
        public override string TabTitle => "Skupina zařízení: " + CurrentItem.name;

        protected override bool Save()
        {

            // Reading the property first builds the list from the existing links if it was not
            // built yet; if it were first built after the Clear below, it would come out empty.
            var devActivities = DevActivities;
            CurrentItem.devgroupactivities.Clear();
            // Priority is the list index: activities ordered [A, B, C] get priorities 0, 1 and 2.
            for (short i = 0; i < devActivities.Count; i++)
            {
                CurrentItem.devgroupactivities.Add(new devgroupactivity { activity = devActivities[i], priority = i });
            }

            return base.Save();
        }
    }
}
