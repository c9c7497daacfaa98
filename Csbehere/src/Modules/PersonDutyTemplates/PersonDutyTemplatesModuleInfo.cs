/*
 * Attribute that registers the person duty templates module at tree position BazovaData.Lide, with
 * its resource label as title and the FullAndReadOnly access levels.
 */
using Csbehere.Modules;
using Csbehere.Utils;
using Csbehere.Modules.Persongroups;
using Lantavex.UI.Desktop;

namespace Csbehere.Modules.PersonDutyTemplates
{
    class PersonDutyTemplatesModuleInfo : ModuleInfoAttribute
    {
        public PersonDutyTemplatesModuleInfo() : base(nameof(PersonDutyTemplates), TreePositions.BazovaData.Lide, Csbehere.Properties.Labels.SablonyUvazku, AccessLevelNames.FullAndReadOnly)
        {
        }
    }
}
