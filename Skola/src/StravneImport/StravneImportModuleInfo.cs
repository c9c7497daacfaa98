/*
 * Attribute that passes the StravneImport module key, the Addiny tree position, a localized label
 * and the Simple access level to ModuleInfoAttribute.
 */
using Lantavex.UI.Desktop;
using Csbehere.Modules;
using Csbehere.Properties;
using Skola;

namespace Skola.StravneImport
{
    class StravneImportModuleInfo : ModuleInfoAttribute
    {
        public StravneImportModuleInfo()
            : base("StravneImport", TreePositions.Addiny, Csbehere.Properties.Labels.IntegraceSystemuStravne4, AccessLevelNames.Simple)
        {
        }
    }
}
