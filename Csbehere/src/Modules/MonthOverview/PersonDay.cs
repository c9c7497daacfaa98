/*
 * Code-behind for a single day cell: it remembers where the context menu was opened and, when a
 * new item is chosen, passes that point to PersonDayVM.ShowInsertDialog as a fraction of the cell
 * width.
 */
using CSBeHereEFPlus;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Lantavex.UI.Generic;
using Csbehere.Data.Other;

namespace Csbehere.Modules.MonthOverview
{
    /// <summary>
    /// Interaction logic for PersonDay.xaml
    /// </summary>
    public partial class PersonDay : UserControl
    {
        private double _menuOpenLocationX;

        public PersonDay()
        {
            InitializeComponent();
        }

        private void NewItem_Click(object sender, RoutedEventArgs e)
        {
            PersonDayVM vm = this.DataContext as PersonDayVM;
            // Falls back to the control's width while day_cont is unmeasured; a click at X 30 in a
            // 120-wide cell passes 0.25.
            var width = day_cont.ActualWidth == 0 ? this.ActualWidth : day_cont.ActualWidth;
            vm.ShowInsertDialog(_menuOpenLocationX / width);
        }

        private void UserControl_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Measured relative to day_cont, the same element whose width divides it.
            _menuOpenLocationX = Mouse.GetPosition(day_cont).X;
        }
    }
}
