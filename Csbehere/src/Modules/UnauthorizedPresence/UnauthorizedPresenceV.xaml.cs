/*
 * Code-behind for a user control that builds its XAML content and asks the main window to refresh
 * its context buttons whenever the control's data context changes.
 */
using Csbehere.Main;
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.Modules.UnauthorizedPresence
{
    /// <summary>
    /// Interakční logika pro UnauthorizedPresenceV.xaml
    /// </summary>
    public partial class UnauthorizedPresenceV : UserControl
    {
        public UnauthorizedPresenceV()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Signature matches the DataContextChanged event.
        /// </summary>
        public void DataContextChangedHandler(object sender, DependencyPropertyChangedEventArgs e)
        {
            MainWindow.RefreshContextButtons();
        }
    }
}
