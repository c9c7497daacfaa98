/*
 * Module attribute that registers the work-time changes overview with its key, tree position,
 * label and simple access level.
 */
using Lantavex.UI.Desktop;
using Csbehere.Properties;

#nullable disable
namespace Csbehere.Modules.WorkTimeChangesOverview;

internal class WorkTimeChangesModuleInfo : ModuleInfoAttribute
{
  public WorkTimeChangesModuleInfo()
    : base("WorkTimeChanges", TreePositions.Vyhodnoceni.Prehledy, Labels.ZmenyPracovniDoby, AccessLevelNames.Simple, null)
  {
  }
}
