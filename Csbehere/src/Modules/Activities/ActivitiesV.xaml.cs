/*
 * Registers the activities module with its place in the navigation tree and its access rights, and
 * builds the activities view, whose view model receives the view's main grid.
 */
using System.Collections.Generic;
using Lantavex.UI.Desktop;
using Csbehere.Properties;
using Csbehere.Utils;

namespace Csbehere.Modules.Activities
{
    /// <summary>
    /// Registers the activities module under people, with sub-rights for device groups and people.
    /// </summary>
    internal class ActivitiesModuleInfo : ModuleInfoAttribute
    {
        /// <summary>
        /// The dictionary maps each sub-right's key to its display label, so rights can be granted
        /// separately for device groups and for people.
        /// </summary>
        public ActivitiesModuleInfo() : base("Activities", TreePositions.BazovaData.Lide, Labels.Aktivity, AccessLevelNames.FullAndReadOnly, new Dictionary<string, string>
        {
            { "DeviceGroups", Labels.SkupinyZarizeni },
            { "People", Labels.Lide }
        }) { }
    }

    [ActivitiesModuleInfo]
    [ItemShower(typeof(JalnoTro.activity))]
    public partial class ActivitiesV
    {
        public ActivitiesV()
        {
            InitializeComponent();
            // This must follow InitializeComponent, because maingrid is assigned only once the
            // XAML has been loaded.
            DataContext = new ActivitiesVM(maingrid);
        }
    }
}
