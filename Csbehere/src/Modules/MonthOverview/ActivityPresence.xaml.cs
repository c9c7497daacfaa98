/*
 * Highlights the bound presence while the pointer is over this control, and opens an insert dialog
 * at the horizontal spot where the context menu was opened. A right-button release stores the
 * pointer X within Root. The new-item click passes it as a fraction of Root's width, so the
 * right-click has to come first.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JalnoTro;
using MilaLio;
using MilaLio.Data;
using Lantavex.UI.Generic;
using Csbehere;
using Csbehere.Data.Other;

namespace Csbehere.Modules.MonthOverview
{
    /// <summary>
    /// Interaction logic for ActivityPresence.xaml
    /// </summary>
    public partial class ActivityPresence : UserControl
    {
        public ActivityPresence()
        {
            InitializeComponent();
        }

        private void ActivityPresence_MouseOverChanged(object sender, MouseEventArgs e)
        {
            PersonDayPresence pdp = DataContext as PersonDayPresence;
            // Only a PersonDayPresence context is highlighted; any other context is left alone.
            if (pdp != null)
                pdp.PersonPresence.IsHighlighted = IsMouseOver;
        }

        private void NewItem_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as PersonDayPresence).ShowInsertDialog(_menuOpenLocationX / Root.ActualWidth);
        }
        /// <summary>
        /// X of the last right-click, in Root's pixels. It stays 0 if no right-click has happened
        /// yet.
        /// </summary>
        double _menuOpenLocationX;
        private void UserControl_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            _menuOpenLocationX = Mouse.GetPosition(Root).X;
        }
    }
}
