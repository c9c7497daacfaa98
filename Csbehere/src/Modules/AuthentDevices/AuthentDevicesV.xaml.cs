/*
 * Lists authentication devices in a grid and deletes the selected ones after confirmation. The
 * view creates its view model and hands it its grid. FillItems loads all devices with their group,
 * target area and controller, sorted by name. DeleteWarning asks the user up to three times and
 * returns a CanDeleteAuthentDevice that records whether person settings links must also go.
 * RemoveItemsFromDB then bulk-deletes the dependent rows before the base removes the devices.
 */
using Lantavex.Base;
using Lantavex.UI.Desktop;
using JalnoTro;
using CSBeHereEFPlus;
using Csbehere.commoncs;
using Csbehere.Properties;
using Csbehere.Utils;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Z.EntityFramework.Plus;

namespace Csbehere.Modules.AuthentDevices
{
    [AuthentDevicesModuleInfo]
    [ItemShower(typeof(authentdevice))]
    public partial class AuthentDevicesV : UserControl
    {
        public AuthentDevicesV()
        {
            InitializeComponent();
            DataContext = new AuthentDevicesVM(this.maingrid);
        }
    }

    public class CanDeleteAuthentDevice : CanDeleteResult
    {
        /// <summary>
        /// True when the user agreed to delete the person settings rows that refer to the devices.
        /// </summary>
        public readonly bool DeletePersonSettings;

        /// <summary>
        /// The constructor is private, so instances come only from Cannot and Can, and a refusal
        /// never carries the flag.
        /// </summary>
        private CanDeleteAuthentDevice(bool acandelete, bool aDeletePersonSettings) : base(acandelete)
        {
            DeletePersonSettings = aDeletePersonSettings;
        }

        /// <summary>
        /// Returns a new instance on every read.
        /// </summary>
        public static CanDeleteAuthentDevice Cannot => new CanDeleteAuthentDevice(false, false);

        public static CanDeleteAuthentDevice Can(bool aDeletePersonSettings)
        {
            return new CanDeleteAuthentDevice(true, aDeletePersonSettings);
        }
    }

    public class AuthentDevicesVM : TableVMBaseNew<authentdevice, AuthentDeviceFactory, AuthentDeviceV, AuthentDeviceVM, CanDeleteAuthentDevice>
    {
        protected override string GenericTitle { get; } =
            (string)Application.Current.FindResource("Label_authentdevices");

        public AuthentDevicesVM(DataGrid maingrid) : base(maingrid)
        {
        }

        protected override void FillItems()
        {
            using (var dbctx = new CsbehereDbContext())
            {
                // The related entities are loaded eagerly because the context is disposed as soon
                // as the collection is built.
                Items = new System.Collections.ObjectModel.ObservableCollection<authentdevice>(
                    dbctx.authentdevices
                    .Include(ad => ad.devicegroup)
                    .Include(ad => ad.toarea)
                    .Include(ad => ad.controller)
                    .OrderBy(ad => ad.name));
            }
        }

        protected override CanDeleteAuthentDevice DeleteWarning()
        {
            var idstodelete = SelectedItemsTyped.Select(i => i.authentdeviceid).ToList();

            bool deletePersonsettings = false;

            using (var dbctx = new CsbehereDbContext())
            {
                // Counts every authentication of any selected device; when there are none, this
                // question is skipped.
                var authentscount = dbctx.authentications.Where(a => a.authentdeviceid.HasValue && idstodelete.Contains(a.authentdeviceid.Value)).Count();
                // Any answer other than Yes, in this or the later dialogs, ends the check with
                // Cannot.
                if (authentscount > 0)
                    if (MessageBox.Show(string.Format(Labels.OdstranitZarizeniVcetnePruchodu, authentscount), Labels.OdstraneniZarizeni, MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
                        return CanDeleteAuthentDevice.Cannot;

                // The query is not run here; Any and each Select below send it to the database
                // again.
                var usprevobj = dbctx.personsettingsauthentdevices
                    .Where(psad => psad.authentdeviceid.HasValue && idstodelete.Contains(psad.authentdeviceid.Value));

                if (usprevobj.Any())
                {
                    var devices = usprevobj.Select(psad => psad.authentdevice).Distinct().EnsureNotNull().ToList();
                    var personsettingssets = usprevobj.Select(psad => psad.personsettingsset).Distinct().ToList();
                    var persons = usprevobj.Select(psad => psad.personsettingsset.person).Distinct().ToList();

                    if (MessageBox.Show(string.Format(Labels.SmazatZarizeniVcetneOdkazu,
                        string.Join(", ", devices.Select(i => i.name)),
                        string.Join(", ", personsettingssets.Select(pss => pss.pssetname)),
                        string.Join(", ", persons.Select(p => p.firstnamelastname))),
                        Labels.OdstraneniZarizeni, MessageBoxButton.YesNo, MessageBoxImage.Stop) != MessageBoxResult.Yes)
                        return CanDeleteAuthentDevice.Cannot;

                    // Set only after the user confirmed, so RemoveItemsFromDB deletes these rows
                    // only in this case.
                    deletePersonsettings = true;
                }
            }

            // The final confirmation lists the selected device names and is shown on every path
            // that gets this far.
            if (MessageBox.Show(string.Format(Labels.VazneOdstranitZarizeni_0,
                string.Join(", ", SelectedItemsTyped.Select(i => i.name))),
                Labels.OdstraneniZarizeni, MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
                return CanDeleteAuthentDevice.Cannot;

            return CanDeleteAuthentDevice.Can(deletePersonsettings);
        }

        protected override void RemoveItemsFromDB(CsbehereDbContext ctx, List<authentdevice> items, CanDeleteAuthentDevice candelete)
        {
            // Ids come from the current selection and are cast to int? for the comparisons below.
            var idstodelete = SelectedItemsTyped.Select(i => (int?)i.authentdeviceid).ToList();

            // Delete from Z.EntityFramework.Plus runs a batch delete in the database without
            // loading the rows into the context.
            if (candelete.DeletePersonSettings)
                ctx.personsettingsauthentdevices.Where(psad => psad.authentdeviceid.HasValue && idstodelete.Contains(psad.authentdeviceid.Value)).Delete();

            ctx.authentications.Where(a => a.authentdeviceid.HasValue && idstodelete.Contains(a.authentdeviceid.Value)).Delete();
            
            ctx.corruptedchipreadings.Where(ccr => idstodelete.Contains(ccr.authentdeviceid)).Delete();

            // The base call comes last, after the rows that point to these devices have been
            // deleted.
            base.RemoveItemsFromDB(ctx, items, candelete);
        }
    }
}
