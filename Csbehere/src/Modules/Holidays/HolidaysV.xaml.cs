/*
 * Registers the holidays module under the time branch of the tree, and binds the list view to a
 * HolidaysVM built around its main grid.
 */
using Lantavex.UI.Desktop;
using System.Windows.Controls;

namespace Csbehere.Modules.Holidays
{
    internal class HolidaysModuleInfo : ModuleInfoAttribute
    {
        public HolidaysModuleInfo() : base("Holidays", TreePositions.BazovaData.Cas, Properties.Labels.Svatky, AccessLevelNames.FullAndReadOnly) { }
    }

    [HolidaysModuleInfo]
    public partial class HolidaysV : UserControl
    {
        public HolidaysV()
        {
            InitializeComponent();
            this.DataContext = new HolidaysVM(maingrid);
        }
    }
}
