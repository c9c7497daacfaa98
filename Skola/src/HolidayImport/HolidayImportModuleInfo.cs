/*
 * Attribute that passes the HolidayImport module key, the Addiny tree position, a localized label
 * and the Simple access level to ModuleInfoAttribute.
 */
using Csbehere.Modules;
using Csbehere.Properties;
using Skola;

namespace Skola.HolidayImport
{
    class HolidayImportModuleInfo : Lantavex.UI.Desktop.ModuleInfoAttribute
    {
        public HolidayImportModuleInfo()
            : base("HolidayImport", TreePositions.Addiny, Csbehere.Properties.Labels.ImportSvatkuPrazdnin, AccessLevelNames.Simple)
        {
        }
    }
}
