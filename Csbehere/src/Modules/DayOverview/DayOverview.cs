/*
 * Registers the day overview module under the overview tree position with Simple access, and hosts
 * a view whose data context is a new DayOverviewVM.
 */
using Lantavex.UI.Desktop;
using System.Windows.Controls;

namespace Csbehere.Modules.DayOverview
{
    internal class DayOverviewModuleInfo : ModuleInfoAttribute
    {
        public DayOverviewModuleInfo() : base("DayOverview", TreePositions.Vyhodnoceni.Prehledy, Properties.Labels.TAB_DAY_View, AccessLevelNames.Simple) { }
    }
    [DayOverviewModuleInfo]
    public partial class DayOverview : UserControl
    {
        public DayOverview()
        {
            InitializeComponent();
            this.DataContext = new DayOverviewVM();
        }
    }
}
