/*
 * Attribute that hands its base fixed settings for the "MonthTable" module: a tree position, a
 * caption from Labels and the Simple access level.
 */
using Lantavex.UI.Desktop;

using Csbehere.Properties;
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.Modules.MonthTable
{
  class MonthTableModuleInfo : ModuleInfoAttribute
  {
    public MonthTableModuleInfo() :
        base("MonthTable",
              TreePositions.Vyhodnoceni.Prehledy,
              Labels.MesicniPrehledTabulka,
              AccessLevelNames.Simple)
    {

    }
  }
}
