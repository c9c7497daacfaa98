/*
 * Code-behind for a user control whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;
using Lantavex.UI.Desktop;

namespace Csbehere.Modules.ModuleAccesses
{
  public partial class ModuleAccessV : UserControlBase
  {
    public ModuleAccessV()
    {
      InitializeComponent();
    }
  }
}
