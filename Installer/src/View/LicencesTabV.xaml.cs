/*
 * Code-behind for a WPF user control whose content is declared in XAML.
 */
using System.Windows.Controls;

namespace Installer.View
{
    public partial class LicenceTabV : UserControl
    {
        public LicenceTabV()
        {
            // Loads the XAML-declared elements; without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
