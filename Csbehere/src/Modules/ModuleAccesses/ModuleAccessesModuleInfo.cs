/*
 * Attribute that hands its base fixed module settings: the key "ModuleAccesses", a tree position,
 * a caption from Labels and the FullAndReadOnly access level.
 */
using Lantavex.Base;
using Lantavex.Entity;
using Lantavex.UI.Desktop;

using Csbehere.Properties;
using System.Linq.Expressions;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Csbehere.Modules.ModuleAccesses
{
  class ModuleAccessesModuleInfo : ModuleInfoAttribute
  {
    public ModuleAccessesModuleInfo() :
        base("ModuleAccesses",
             TreePositions.BazovaData.Ostatni,
              Labels.Moduly,
              AccessLevelNames.FullAndReadOnly)
    {

    }
  }

}
