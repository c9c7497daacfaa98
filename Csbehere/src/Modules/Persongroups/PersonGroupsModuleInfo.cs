/*
 * Attribute that registers the PersonGroups module at BazovaData.Lide, with full and read-only
 * access levels.
 */
namespace Csbehere.Modules.Persongroups
{
    class PersonGroupsModuleInfo : Lantavex.UI.Desktop.ModuleInfoAttribute
    {
        public PersonGroupsModuleInfo() : base("PersonGroups", TreePositions.BazovaData.Lide, (string)System.Windows.Application.Current.FindResource("Label_persongroups"), AccessLevelNames.FullAndReadOnly)
        {
            
        }
    }
}
