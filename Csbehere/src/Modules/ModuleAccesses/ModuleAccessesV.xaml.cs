/*
 * View marked with ModuleAccessesModuleInfo that binds a new ModuleAccessesVM as its DataContext.
 */
using Lantavex.UI.Desktop;

using Csbehere.CommonControls;

namespace Csbehere.Modules.ModuleAccesses
{
  [ModuleAccessesModuleInfo]
  public partial class ModuleAccessesV : System.Windows.Controls.UserControl
  {
    public ModuleAccessesV()
    {
      InitializeComponent();
      // This runs after InitializeComponent so that maingrid already exists when it is passed to
      // the view model.
      this.DataContext= new ModuleAccessesVM(maingrid);
    }
  }
}
