/*
 * Code-behind whose only work is loading the control's XAML markup when constructed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using Lantavex.UI.Desktop;

namespace Csbehere.Modules.Roles
{
    /// <summary>
    /// Interaction logic for RoleV.xaml
    /// </summary>
    public partial class RoleV : UserControlBase
    {
        public RoleV()
        {
            // Without this call the markup is never loaded and the control stays empty.
            InitializeComponent();
        }
    }
}
