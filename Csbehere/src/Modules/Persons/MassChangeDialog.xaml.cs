/*
 * Shows a modal window for changing several persons at once. Execute wraps them in a MassChangeVM,
 * binds it as DataContext, and tells it to write its changes after OK.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Lantavex.UI.Generic;
using JalnoTro;

namespace Csbehere.Modules.Persons
{
    public partial class MassChangeDialog : Window
    {
        public MassChangeDialog()
        {
            InitializeComponent();
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a modal window closes it and makes ShowDialog return true.
            DialogResult = true;
        }


        public bool Execute(IEnumerable<person> persons)
        {
            var vm = new MassChangeVM(persons);
            DataContext = vm;

            if (this.ShowDialog() == true)
            {
                // Changes are written only when the dialog is confirmed. Cancelling leaves the
                // persons unchanged.
                vm.WriteChanges();
                return true;
            }
            else
            {
                // Any other way of closing leaves DialogResult unset, so ShowDialog returns false.
                return false;
            }
        }
    }
}
