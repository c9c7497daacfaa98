/*
 * Attribute that passes the Stravne5Import module key, the Addiny tree position, a localized label
 * and the Simple access level to ModuleInfoAttribute.
 */
using Lantavex.UI.Desktop;
using Csbehere.Modules;
using Csbehere.Properties;
using Skola;

namespace Skola.StravneImport
{
    class Stravne5ImportModuleInfo : ModuleInfoAttribute
    {
        public Stravne5ImportModuleInfo()
            : base("Stravne5Import", TreePositions.Addiny, Csbehere.Properties.Labels.IntegraceSystemuStravne5, AccessLevelNames.Simple)
        {
        }
    }
}
