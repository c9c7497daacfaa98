/*
 * Registers the device groups module through its info attribute, giving its name, tree position,
 * label and access levels. The list view builds its view model around the main grid. Items are
 * loaded from a short-lived context, with devices included and sorted by name. A Yes/No dialog
 * naming every selected group guards deletion.
 */
using Lantavex.UI.Desktop;
using Csbehere.Utils;
using JalnoTro;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.Modules.DeviceGroups
{
    internal class DeviceGroupsModuleInfo : ModuleInfoAttribute
    {
        public DeviceGroupsModuleInfo() : base("DeviceGroups", TreePositions.BazovaData.Prostredi, Properties.Labels.SkupinyZarizeni, AccessLevelNames.FullAndReadOnly) { }
    }

    [DeviceGroupsModuleInfo]
    [ItemShower(typeof(devicegroup))]
    public partial class DeviceGroupsV : UserControl
    {
        public DeviceGroupsV()
        {
            InitializeComponent();
            this.DataContext = new DeviceGroupsVM(maingrid);
        }

    }

    public class DeviceGroupsVM : TableVMBase<devicegroup, DeviceGroupV, DeviceGroupVM>
    {
        protected override string GenericTitle { get; } = "Skupiny zařízení";

        public DeviceGroupsVM(DataGrid maingrid) : base(maingrid) { }

        protected override void FillItems()
        {
            using (CsbehereDbContext dbctx = new CsbehereDbContext()) {
                // The devices are eagerly included because the context is disposed when the using
                // block ends, so they could not be loaded lazily later.
                Items = dbctx.devicegroups.Include(d=>d.authentdevices).OrderBy(dg => dg.name).ToObservableCollection();
            }
        }

        protected override bool DeleteWarning()
        {
            // Only Yes confirms; selected groups "A" and "B" give the question "...skupinu/y A,
            // B?".
            return MessageBox.Show("Opravdu si přejete odstranit skupinu/y " + string.Join(", ", SelectedItemsTyped.Select(i=>i.name)) + "?", "Odstranění skupiny zařízení", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes;
        }
    }
}
