using System.Collections.Generic;
using System.Linq;
using System.Windows;
using JalnoTro;

namespace Csbehere.Dialogs
{
    /// <summary>
    /// Picks devices from all authentdevices of the context; the given ones start selected.
    /// </summary>
    public partial class SelectAuthentDevicesV : Window
    {
        public SelectAuthentDevicesV(CsbehereDbContext dbctx, IEnumerable<authentdevice> selected)
        {
            InitializeComponent();
            DevicesList.ItemsSource = dbctx.authentdevices.OrderBy(ad => ad.name).ToList();
            foreach (var ad in selected)
                DevicesList.SelectedItems.Add(ad);
        }

        /// <summary>
        /// The devices selected when the dialog was confirmed.
        /// </summary>
        public List<authentdevice> authentdevices { get; private set; } = new List<authentdevice>();

        private void OK_click(object sender, RoutedEventArgs e)
        {
            authentdevices = DevicesList.SelectedItems.Cast<authentdevice>().ToList();
            DialogResult = true;
        }
    }
}
