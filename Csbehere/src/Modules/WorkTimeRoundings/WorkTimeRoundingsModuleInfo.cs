/*
 * Registers the work-time roundings module by handing its key, tree position, label and access
 * level to the base module attribute.
 */
using Lantavex.UI.Desktop;
using System.Collections.Generic;

namespace Csbehere.Modules.WorkTimeRoundings
{
    class WorkTimeRoundingsModuleInfo : ModuleInfoAttribute
    {
        public WorkTimeRoundingsModuleInfo() : base(
            "WorkTimeRoundings",
            TreePositions.BazovaData.Cas,
            Properties.Labels.ZaokrouhlovaniSmen,
            AccessLevelNames.FullAndReadOnly,
            (Dictionary<string, string>)null
            ){ }
    }
}
