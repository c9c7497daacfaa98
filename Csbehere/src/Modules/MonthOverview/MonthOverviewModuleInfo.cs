using Lantavex.UI.Desktop;
using Csbehere.Properties;

namespace Csbehere.Modules.MonthOverview
{
    /// <summary>
    /// Registers the month overview (graph) under the evaluation overviews branch with simple access.
    /// </summary>
    class MonthOverviewModuleInfo : ModuleInfoAttribute
    {
        public MonthOverviewModuleInfo()
            : base("MonthOverview", TreePositions.Vyhodnoceni.Prehledy, Labels.MesicniPrehledGraf, AccessLevelNames.Simple)
        {
        }
    }
}
