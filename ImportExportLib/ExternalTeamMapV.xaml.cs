/*
 * Code-behind for a control inside a dialog window. Cancel sets a false dialog result and closes.
 * OK calls Save on the bound team mapping view model, then sets true and closes, so a throwing
 * save leaves the window open.
 */
using JalnoTro;
using Lantavex.UI.Generic;
using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;

namespace ImportExportLib {
    /// <summary>
    /// Interaction logic for ExternalTeamMapV.xaml
    /// </summary>
    public partial class ExternalTeamMapV:UserControl {
        public ExternalTeamMapV() {
            InitializeComponent();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e) {
            var w = Window.GetWindow(this);
            w.DialogResult = false;
            w.Close();
        }

        private void OK_Click(object sender, RoutedEventArgs e) {
            var w = Window.GetWindow(this);
            (this.DataContext as ExternalTeamMapVM)?.Save();
            w.DialogResult = true;
            w.Close();
        }
    }
}
