/*
 * Code-behind for the controller detail view; its constructor only loads the XAML-defined content
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.Modules.Controllers {
    /// <summary>
    /// Interaction logic for ControllerV.xaml
    /// </summary>
    public partial class ControllerV : Lantavex.UI.Desktop.UserControlBase {
        public ControllerV() {
            InitializeComponent();
        }
    }
}
