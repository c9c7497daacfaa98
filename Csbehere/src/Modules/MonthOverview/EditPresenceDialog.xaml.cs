using System.Windows;

namespace Csbehere.Modules.MonthOverview
{
    /// <summary>
    /// Interaction logic for EditPresenceDialog.xaml
    /// </summary>
    public partial class EditPresenceDialog : Window
    {
        public EditPresenceDialog()
        {
            InitializeComponent();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            var vm = (EditPresenceDialogVM)DataContext;
            // The values are checked before the dialog closes; the first failed rule is shown.
            if (!vm.CanConfirm)
            {
                MessageBox.Show(vm.ErrorMessage);
                return;
            }
            DialogResult = true;
        }
    }
}
