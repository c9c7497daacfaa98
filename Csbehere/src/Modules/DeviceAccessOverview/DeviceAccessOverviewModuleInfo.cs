/*
 * Attribute that gives ModuleInfoAttribute the DeviceAccessOverview module's name, its tree
 * position, its label and the Simple access level.
 */
using Csbehere.Properties;
using Csbehere.Modules;
using Lantavex.UI.Desktop;
using System.Windows;

namespace Csbehere.Modules.DeviceAccessOverview
{
    class DeviceAccessOverviewModuleInfo : ModuleInfoAttribute
    {
        public DeviceAccessOverviewModuleInfo() : base("DeviceAccessOverview", TreePositions.Vyhodnoceni.Prehledy, Labels.PrehledPristupu, Csbehere.Modules.AccessLevelNames.Simple, null)
        {
        }
    }
}
