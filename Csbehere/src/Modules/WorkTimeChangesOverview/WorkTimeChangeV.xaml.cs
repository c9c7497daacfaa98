/*
 * Code-behind for the single work-time change view; it only loads its XAML.
 */
using Lantavex.UI.Desktop;
using System.Windows.Controls;

#nullable disable
namespace Csbehere.Modules.WorkTimeChangesOverview;

public partial class WorkTimeChangeV : UserControlBase
{
  public WorkTimeChangeV() => this.InitializeComponent();
}
