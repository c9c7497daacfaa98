/*
 * Defines the module attribute that ShiftEnumeratorV carries. It passes a key, a tree position, a
 * label, an access level and null to the base ModuleInfoAttribute.
 */
using Lantavex.Base;
using Csbehere.Modules;
using Csbehere.Properties;

namespace Csbehere.Modules.ShiftEnumerator
{
    class ShiftEnumeratorModuleInfo : Lantavex.UI.Desktop.ModuleInfoAttribute
    {
        public ShiftEnumeratorModuleInfo() : base
        (
            "ShiftEnumerator"
            , TreePositions.Vyhodnoceni.Prehledy
            , Labels.VycetSmen
            , Csbehere.Modules.AccessLevelNames.Simple
            , null
        )
        { }
    }
}
