/*
 * Attribute naming the FreeDayBlockCathegories module for ModuleInfoAttribute; its label is read
 * from the Label_freeblockcathegories application resource when the attribute is constructed.
 */
using Csbehere.Modules;
using Csbehere.Properties;
using Lantavex.UI.Desktop;
using System.Windows;

namespace Csbehere.Modules.FreeDayBlockCathegories
{
    class FreeDayBlockCathegoriesModuleInfo : ModuleInfoAttribute
    {
        public FreeDayBlockCathegoriesModuleInfo() : base("FreeDayBlockCathegories", TreePositions.BazovaData.Cas, (string)Application.Current.FindResource("Label_freeblockcathegories"), Csbehere.Modules.AccessLevelNames.FullAndReadOnly, null)
        {
        }
    }
}
