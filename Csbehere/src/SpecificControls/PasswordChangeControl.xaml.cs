using System.Windows;

namespace Csbehere.SpecificControls
{
    public partial class PasswordChangeControl
    {
        public PasswordChangeControl()
        {
            // Loads the XAML, creating PwdChangeGroup; the field stays null until this runs.
            InitializeComponent();
        }

        /// <summary>
        /// Hands each typed-in box to the view model, which reads the passwords from them on change.
        /// </summary>
        private void Password_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var vm = (PasswordChangeVM)DataContext;
            (sender == PasswordOld ? vm.PasswordOldChanged : sender == Password1 ? vm.Password1Changed : vm.Password2Changed).Execute(sender);
        }
    }
}
