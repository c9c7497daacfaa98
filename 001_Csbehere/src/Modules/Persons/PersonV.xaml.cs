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
        }
        /// <summary>
        /// Closes the drop-down after either add-key menu item is clicked, as it would otherwise
        /// stay open.
        /// </summary>
        private void ddAddKeyClicked(object sender, RoutedEventArgs e)
        {
            ddAddKey.IsOpen = false;
        }
    }
}
