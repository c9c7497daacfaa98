using Lantavex.Entity;
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;
using JalnoTro;
using Csbehere.View.Other;
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.Modules.Persons
{
    public partial class PersonV : UserControlBase
    {
        public PersonV()
        {
            InitializeComponent();
            // The mails part works on its own VM over the same person and context.
            DataContextChanged += (s, e) => PersonMails.DataContext = e.NewValue is PersonVM p ? new PersonMailsVM(p) : null;
        }
        /// <summary>
        /// Closes the drop-down after either add-key menu item is clicked, as it would otherwise
        /// stay open.
        /// </summary>
        private void ddAddKeyClicked(object sender, RoutedEventArgs e)
        {
            ddAddKey.IsOpen = false;
        }

        /// <summary>
        /// Hands the typed-in box to the view model, which reads the password from it on save.
        /// </summary>
        private void PassPB_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var vm = (PersonVM)DataContext;
            (sender == PassPB1 ? vm.Password1Changed : vm.Password2Changed).Execute(sender);
        }
    }
}
