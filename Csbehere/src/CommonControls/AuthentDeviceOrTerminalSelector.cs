/*
 * Loads authentication devices and terminals into one list of wrapper values, and double-clicks
 * move them into or out of a bound selection. A wrapper holds a device, a terminal, or neither.
 * Its Equals and GetHashCode decide what the selection's Contains and Remove calls treat as the
 * same entry.
 */
using JalnoTro;
using Z.EntityFramework.Plus;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows;

namespace Csbehere.CommonControls
{
    /// <summary>
    /// Each constructor sets one side and leaves the other null, so a value wraps at most one
    /// record.
    /// </summary>
    public readonly struct authentdeviceorterminal {
        public authentdevice dev { get; }
        public terminal ter { get; }
        public authentdeviceorterminal(authentdevice adev)
        => (dev, ter) = (adev, null);
        public authentdeviceorterminal(terminal ater)
        => (ter, dev) = (ater, null);
        /// <summary>
        /// This field is never assigned, so it keeps the default value, with both dev and ter null.
        /// </summary>
        public static authentdeviceorterminal NoDevice;
        public string name {
            get {
                if (dev != null) return dev.name;
                else if (ter != null) return ter.name;
                else return "Bez zařízení";
            }
        }
        /// <summary>
        /// A device matches only a device and a terminal only a terminal, both compared with
        /// KeyEquals. Two empty values are equal.
        /// </summary>
        public override bool Equals(object obj) {
            if ( obj is authentdeviceorterminal adodev) {
                if (dev != null) return adodev.dev != null && dev .KeyEquals(adodev.dev);
                else if (ter != null) return adodev.ter != null && ter.KeyEquals(adodev.ter);
                else return (adodev.dev == null && adodev.ter == null);
            }
            return false;
        }
        public override int GetHashCode() {
            // Uses -1 for a missing side, so a device with id 5 hashes from the pair (5, -1) and
            // the empty value from (-1, -1).
            return ((unchecked(422084956 * -1521134295) + (dev?.authentdeviceid ?? -1)) * -1521134295 + (ter?.terminalid ?? -1));
        }
    }
    /// <summary>
    /// This control shows all authentication devices and terminals and allow to select all/some/none of them.
    /// Should be bound via SelectedDevices to a ObservableCollection that could be empty (only NoDevice will be selected).
    /// </summary>
    public partial class AuthentDeviceOrTerminalSelector : UserControl
    {
        public ObservableCollection<authentdeviceorterminal> SelectedDevices {
            get { return (ObservableCollection<authentdeviceorterminal>)GetValue(SelectedDevicesProperty); }
            set { SetValue(SelectedDevicesProperty, value); }
        }
        public static readonly DependencyProperty SelectedDevicesProperty =
            DependencyProperty.Register(nameof(SelectedDevices), typeof(ObservableCollection<authentdeviceorterminal>), typeof(AuthentDeviceOrTerminalSelector));
        public List<authentdeviceorterminal> Devices { get; } = new List<authentdeviceorterminal>();
        public AuthentDeviceOrTerminalSelector()
        {
            using (var db = new CsbehereDbContext())
            {
                // Future defers both queries until the first enumeration runs them together, which
                // must happen before db is disposed.
                var adevs = db.authentdevices.OrderBy(ad => ad.name).Future();
                var terms = db.terminals.OrderBy(t => t.name).Future();
                Devices.AddRange(adevs.AsEnumerable().Select(ad => new authentdeviceorterminal(ad)));
                Devices.AddRange(terms.AsEnumerable().Select(t => new authentdeviceorterminal(t)));
                // The list ends with devices by name, then terminals by name, then the empty
                // value.
                Devices.Add(authentdeviceorterminal.NoDevice);
                SelectedDevices = new ObservableCollection<authentdeviceorterminal>();
            }

            InitializeComponent();
        }

        /// <summary>
        /// A double-clicked device of the left list joins the selected ones (once).
        /// </summary>
        private void DevicesList_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Contains goes through Equals, so double-clicking an already selected device adds
            // nothing.
            if (((ListBox)sender).SelectedItem is authentdeviceorterminal d && !SelectedDevices.Contains(d))
                SelectedDevices.Add(d);
        }

        /// <summary>
        /// A double-clicked device of the right list leaves the selected ones.
        /// </summary>
        private void SelectedList_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Remove also goes through Equals and drops the first matching entry.
            if (((ListBox)sender).SelectedItem is authentdeviceorterminal d)
                SelectedDevices.Remove(d);
        }
    }
}
