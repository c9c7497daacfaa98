/*
 * Item view model for a work-time change with a fixed tab title.
 */
using JalnoTro;

#nullable disable
namespace Csbehere.Modules.WorkTimeChangesOverview;

internal class WorkTimeChangeVM : ItemVMBase<worktimechange>
{
  public override string TabTitle => "Změna pracovní doby";
}
