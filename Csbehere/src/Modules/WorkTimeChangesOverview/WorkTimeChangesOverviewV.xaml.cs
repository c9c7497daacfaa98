/*
 * View for the work-time changes overview, registered by its module attribute, with a view model
 * built over maingrid.
 */
using JalnoTro;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

#nullable disable
namespace Csbehere.Modules.WorkTimeChangesOverview;

[WorkTimeChangesModuleInfo]
public partial class WorkTimeChangesOverviewV : UserControl
{
  public WorkTimeChangesOverviewV()
  {
    this.InitializeComponent();
    this.DataContext = (object) new WorkTimeChangesOverviewVM(this.maingrid);
  }

  /// <summary>
  /// Wheel scrolling in the grid makes WPF re-evaluate CanExecute on all commands.
  /// </summary>
  private void maingrid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
  {
    CommandManager.InvalidateRequerySuggested();
  }
}
