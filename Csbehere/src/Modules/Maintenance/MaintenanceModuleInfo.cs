/*
 * Declares the attribute that tags the maintenance view with its module name, tree position, label
 * and access level.
 */
using Lantavex.UI.Desktop;
using Csbehere.Modules;
using Csbehere.Properties;

namespace Csbehere.Modules.Maintenance
{
    internal class MaintenanceModuleInfo : ModuleInfoAttribute
    {
        public MaintenanceModuleInfo() : base("Maintenance", TreePositions.BazovaData.Ostatni, Labels.UdrzbaRidicichJednotek, AccessLevelNames.Simple, null) { }
    }
}
