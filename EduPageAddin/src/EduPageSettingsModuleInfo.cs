/*
 * Registers the EduPageSettings module by passing its name, tree position, label and access level
 * to the base attribute.
 */
using Lantavex.UI.Desktop;
using Csbehere.Modules;
using Csbehere.Properties;

namespace EduPageAddin
{
    internal class EduPageSettingsModuleInfo : ModuleInfoAttribute
    {
        public EduPageSettingsModuleInfo()
            : base(nameof(EduPageSettings), TreePositions.Addiny, Labels.EduPageNastaveni, AccessLevelNames.Simple)
        {
        }
    }
}
