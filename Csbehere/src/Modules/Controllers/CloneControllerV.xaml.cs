using System.Windows;
using Csbehere.Dialogs;

namespace Csbehere.Modules.Controllers
{
    /// <summary>
    /// Asks which controller's settings the target controller takes over.
    /// </summary>
    public partial class CloneControllerV : Window
    {
        CloneControllerVM vm;

        public CloneControllerV()
        {
            this.Owner = Application.Current.MainWindow;
            InitializeComponent();
        }

        /// <summary>
        /// Returns true when the settings were copied.
        /// </summary>
        public bool Execute(int targetcontrollerid)
        {
            DataContext = vm = new CloneControllerVM(targetcontrollerid);
            if (ShowDialog() != true)
                return false;
            vm.ProcessClone();
            return true;
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            if (vm.InputOK)
                DialogResult = true;
        }
    }
}
