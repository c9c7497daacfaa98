/*
 * Attribute supplying ModuleInfoAttribute with the FreeDayBlocks module's name, tree position,
 * resource-based label and full or read-only access levels.
 */
using Csbehere.Modules;
using Lantavex.UI.Desktop;
using System.Windows;

namespace Csbehere.Modules.FreeDayBlocks
{
    class FreeDayBlocksModuleInfo : ModuleInfoAttribute
    {
        public FreeDayBlocksModuleInfo() : base("FreeDayBlocks", TreePositions.BazovaData.Cas, (string)Application.Current.FindResource("Label_freedayblocks"), Csbehere.Modules.AccessLevelNames.FullAndReadOnly, null)
        {
        }
    }
}
