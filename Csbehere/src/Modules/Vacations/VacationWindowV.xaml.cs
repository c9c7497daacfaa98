/*
 * Modal vacation dialog whose OK and Cancel buttons set DialogResult to true or false before
 * closing, which VacationVM.ShowDialog returns to its caller.
 */
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.Modules.Vacations
{
    /// <summary>
    /// Interaction logic for VacationWindowV.xaml
    /// </summary>
    public partial class VacationWindowV : Window
    {
        public VacationWindowV()
        {
            InitializeComponent();
        }

        private void OK_click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        private void Cancel_click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
    }
}
