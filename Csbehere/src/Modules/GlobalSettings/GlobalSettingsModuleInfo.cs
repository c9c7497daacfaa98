/*
 * Registers the global settings module by name, tree position, label and the simple access level,
 * with no further argument.
 */
using Lantavex.UI.Desktop;
using Csbehere.Modules;
using Csbehere.Properties;
using JalnoTro;

namespace Csbehere.Modules.GlobalSettings
{
    class GlobalSettingsModuleInfo : ModuleInfoAttribute
    {
        public GlobalSettingsModuleInfo() : base("GlobalSettings", TreePositions.BazovaData.Ostatni, Labels.GlobalniNastaveni, AccessLevelNames.Simple, null) { }
    }
}
