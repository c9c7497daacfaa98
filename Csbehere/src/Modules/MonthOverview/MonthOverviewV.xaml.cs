/*
 * Shows a month overview backed by its own view model. A presence-authorized notification only
 * sets a flag, and the next Loaded event runs the view model's refresh command once and then
 * clears it.
 */
using System.Windows;
using System.Windows.Controls;
using Csbehere.Utils;
using Csbehere.Modules.UnauthorizedPresence;

namespace Csbehere.Modules.MonthOverview {
    [MonthOverviewModuleInfo()]
    public partial class MonthOverviewV : UserControl {
        public MonthOverviewV () {
            InitializeComponent();
            this.DataContext = new MonthOverviewVM();
            Messenger<PresenceAuthorizedNotification>.Register((PresenceAuthorizedNotification up) => {needrefresh = true;});
        }

        //used to trigger a refresh of the sumary.
        private bool needrefresh = false;

        private void UserControl_Loaded (object sender, RoutedEventArgs e) {
            if (needrefresh) {
                ((MonthOverviewVM) this.DataContext).RefreshCommand.Execute(null);
                // Clearing the flag makes later loads skip the refresh until another notification
                // arrives.
                needrefresh = false;
            }
        }
    }
}
