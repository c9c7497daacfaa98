/*
 * Attribute giving the Persons module its name, tree position, label and full or read-only access
 * levels.
 */
using Lantavex.UI.Desktop;

namespace Csbehere.Modules.Persons
{
  class PersonsModuleInfo : ModuleInfoAttribute
  {
    public PersonsModuleInfo()
      : base("Persons",
        TreePositions.BazovaData.Lide,
        Properties.Labels.Osoby,
        AccessLevelNames.FullAndReadOnly,
        null) { }
  }
}
