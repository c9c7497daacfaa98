/*
 * Registers the zones module and shows zones in a table whose view model loads each zone with its
 * areas, ordered by name. The view is tied to zone items by its attribute, and ZoneV with ZoneVM
 * are given to the table base as the per-item view and view model. Deleting asks for confirmation
 * and wraps the answer in a CanDeleteResult.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Csbehere.Utils;
using Lantavex.UI.Desktop;
using JalnoTro;
using CSBeHereEFPlus;
using Csbehere.Properties;
using System.Data.Entity;
using Z.EntityFramework.Plus;

namespace Csbehere.Modules.Zones
{
    class ZonesModuleInfo : ModuleInfoAttribute
    {
        public ZonesModuleInfo() : base(
            "Zones",
            TreePositions.BazovaData.Prostredi,
            Labels.Zony,
            AccessLevelNames.FullAndReadOnly,
            (Dictionary<string, string>)null
            ){ }
    }

    [ZonesModuleInfo]
    [ItemShower(typeof(zone))]
    public partial class ZonesV : UserControl
    {
        public ZonesV()
        {
            InitializeComponent();
            // The grid exists only after InitializeComponent, so the view model must be created
            // afterwards.
            DataContext = new ZonesVM(this.maingrid);
        }
    }
    public class ZonesVM : TableVMBaseNew<zone, SimpleEntityFactory<zone>, ZoneV, ZoneVM, CanDeleteResult>
    {
        public ZonesVM(DataGrid maingrid) : base(maingrid)
        {
        }

        protected override void FillItems()
        {
            using (var dbctx = new CsbehereDbContext())
            {
                // IncludeOptimized loads each zone's areas along with the zones, so the areas
                // remain readable after this context is disposed.
                Items = new System.Collections.ObjectModel.ObservableCollection<zone>(
                    dbctx.zones.IncludeOptimized(z => z.areas).OrderBy(z => z.name));
            }
        }

        protected override string GenericTitle => Labels.Zony;

        protected override CanDeleteResult DeleteWarning()
        {
            // The label is a format string that receives the selected zone names joined by commas,
            // and the Yes/No outcome becomes the result's only argument.
            return new CanDeleteResult(MessageBox.Show(string.Format(Labels.VazneOdstranitZonuy, string.Join(", ", SelectedItemsTyped.Select(i => i.name))), Labels.OdstraneniZony, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes);
        }

    }
}
