/*
 * An attribute that registers the relocation rules module with its key, tree position, caption and
 * access levels; it is applied to RelocationRulesV.
 */
using Csbehere.Properties;
using Csbehere.Modules;
using Lantavex.UI.Desktop;

namespace Csbehere.Modules.RelocationRules
{
    class RelocationRulesModuleInfo : ModuleInfoAttribute
    {
        public RelocationRulesModuleInfo(): base("RelocationRules",
            TreePositions.BazovaData.Ostatni, Labels.PredpisyZmenOblastiAktivit, AccessLevelNames.FullAndReadOnly)
        {
            
        }
    }

}
