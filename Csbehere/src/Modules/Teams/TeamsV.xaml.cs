/*
 * Registers the team list as a module through an attribute giving its key, tree position,
 * localized label and access level, and the view hands its view model the inner data grid.
 */
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.Modules.Teams
{
    class TeamsModuleInfo : Lantavex.UI.Desktop.ModuleInfoAttribute
    {
        public TeamsModuleInfo() : base("Teams", TreePositions.BazovaData.Lide, (string)Application.Current.FindResource("Label_teams"), AccessLevelNames.FullAndReadOnly, null) { }
    }

    /// <summary>
    /// Interaction logic for TeamsV.xaml
    /// </summary>
    [TeamsModuleInfo]
    public partial class TeamsV : UserControl
    {
        public TeamsV()
        {
            InitializeComponent();
            DataContext = new TeamsVM(maingridandstats.InnerGrid);
        }
    }
}
