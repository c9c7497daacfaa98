/*
 * Attribute that passes the Controllers module's name, tree position, label and full or read-only
 * access levels to ModuleInfoAttribute.
 */
using Csbehere.Modules;
using Csbehere.Properties;
using Lantavex.UI.Desktop;
using System.Windows;

namespace Csbehere.Modules.Controllers
{
    class ControllersModuleInfo : ModuleInfoAttribute
    {
        public ControllersModuleInfo() : base("Controllers", TreePositions.BazovaData.Prostredi, Labels.RidiciJednotky, Csbehere.Modules.AccessLevelNames.FullAndReadOnly, null)
        {
        }
    }
}
