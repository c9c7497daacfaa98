/*
 * List view for controllers, tagged as the Controllers module and as the item shower for
 * controller. Its view model is created after InitializeComponent because it needs the maingrid
 * data grid.
 */
using System.Windows;
using System.Windows.Controls;
using JalnoTro;
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;
using Csbehere.Main;
using Csbehere.Utils;

namespace Csbehere.Modules.Controllers
{
    /// <summary>
    /// Interaction logic for ControllersV.xaml
    /// </summary>
    [ControllersModuleInfo, ItemShower(typeof(controller))]
    public partial class ControllersV : UserControl
    {
        public ControllersV()
        {
            InitializeComponent();
            this.DataContext = new ControllersVM(this.maingrid);
        }
    }
}
