/*
 * Registers the door-openings module under the evaluation overviews tree position with simple
 * access. Its view hands its own grid to the view model.
 */
using System.Data.Entity;
using System.Windows.Controls;

namespace Csbehere.Modules.DoorOpenings
{
    class DoorOpeningsModuleInfo : Lantavex.UI.Desktop.ModuleInfoAttribute
    {
        public DoorOpeningsModuleInfo() : base(
            moduleid: "DoorOpenings",
            position: TreePositions.Vyhodnoceni.Prehledy,
            tabTitle: Csbehere.Properties.Labels.DoorOpening,
            feature:AccessLevelNames.Simple,
            parameters:null
            )
        {

        }
    }

    /// <summary>
    /// Interaction logic for DoorOpeningsV.xaml
    /// </summary>
    [DoorOpeningsModuleInfo]
    public partial class DoorOpeningsV : UserControl
    {
        public DoorOpeningsV()
        {
            InitializeComponent();
            // Runs after InitializeComponent, because the Grid element passed to the view model
            // exists only once the markup is loaded.
            this.DataContext = new DoorOpeningsVM(this.Grid);
        }
    }
}
