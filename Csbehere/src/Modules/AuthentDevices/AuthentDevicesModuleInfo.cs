/*
 * Registers the AuthentDevices module with the base ModuleInfoAttribute, giving its name, tree
 * position, localized label from application resources and access level.
 */
using Lantavex.UI.Desktop;
using System.Windows;
using Csbehere.CommonControls;
using Csbehere.Modules.Authentications;

namespace Csbehere.Modules.AuthentDevices
{
    class AuthentDevicesModuleInfo : ModuleInfoAttribute
    {
        public AuthentDevicesModuleInfo() : base("AuthentDevices", TreePositions.BazovaData.Prostredi, (string)Application.Current.FindResource("Label_authentdevices"), AccessLevelNames.FullAndReadOnly)
        {
        }
    }
}
