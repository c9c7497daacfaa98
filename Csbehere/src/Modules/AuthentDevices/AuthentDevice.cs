/*
 * Creates and edits a single authentication device. The factory gives a new device a default
 * technology, an empty address, a random 16-byte key and a default activity mode. The view model
 * shows the device's authentications within a date interval and caches the query result until
 * either bound changes. It also lists groups, areas and activities to pick from. Saving rewrites
 * the device's activity links in the order of DevActivities, and a context button asks the
 * database which persons may pass the device now.
 */
using Lantavex.Base;
using Lantavex.UI.Desktop;
using JalnoTro;
using Csbehere.commoncs;
using Csbehere.Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using System.Data.Entity;
using Csbehere.Properties;
using System.Windows;

namespace Csbehere.Modules.AuthentDevices
{
    public class AuthentDeviceFactory : SimpleEntityFactory<authentdevice>
    {
        public override authentdevice CreateAndRegisterNew(CsbehereDbContext dbctx)
        {
            var result = base.CreateAndRegisterNew(dbctx);

            result.devicetechid = DeviceTechId.Integrated;
            result.address = "";
            // Guid.NewGuid().ToByteArray() yields 16 random bytes, so each new device starts with
            // its own key.
            result.keybinarydata1 = Guid.NewGuid().ToByteArray();
            result.activitymode = DeviceActivityMode.PassageRegistered;

            return result;
        }
    }

    public class AuthentDeviceVM : ItemVMBaseNew<authentdevice, AuthentDeviceFactory>
    {
        public override string TabTitle => $"{Application.Current.FindResource("Label_authentdevice")}: {CurrentItem.name}";

        private DateTime? _intervalFrom;
        public DateTime? IntervalFrom
        {
            get { return _intervalFrom; }
            set
            {
                // Equal values return early, so setting the same date again neither raises a
                // change nor re-runs the query.
                if (_intervalFrom == value)
                    return;

                _intervalFrom = value;
                RaisePropertyChanged("IntervalFrom");
                // Clears the cached list so the next read of Authentications queries again with
                // the new bound.
                updateAuthentications();
            }
        }

        private DateTime? _intervalTo;
        public DateTime? IntervalTo
        {
            get { return _intervalTo; }
            set
            {
                if (_intervalTo == value)
                    return;

                _intervalTo = value;
                RaisePropertyChanged("IntervalTo");
                updateAuthentications();
            }
        }

        public System.Collections.Generic.ICollection<devicegroup> AllDeviceGroups
        {
            get
            {
                // Local holds only rows the context has already loaded; the constructor's Load
                // call is what fills it.
                return dbctx.devicegroups.Local.OrderBy(dg => dg.name).ToList();
            }
        }

        public ICollection<area> AllAreas => dbctx.areas.Local.OrderBy(a => a.name).ToList();

        private IEnumerable<authentication> _authentications = null;
        public IEnumerable<authentication> Authentications
        {
            get
            {

                // The list is built once and reused until updateAuthentications resets it to null.
                if (_authentications == null)
                {
                    // Rows with deletedwtc set are left out.
                    var q = dbctx.authentications.Where(a => a.authentdeviceid == CurrentItem.authentdeviceid && a.deletedwtc == null);
                    // The upper bound is passed one day after IntervalTo, so an end on the 30th is
                    // sent as the 31st, and a null IntervalTo stays null; person is loaded eagerly
                    // and ToList runs the query at once.
                    _authentications = q.AuthenticationsFilterElletra(_intervalFrom, _intervalTo?.AddDays(1))
                        .Include(i => i.person)
                        .OrderByDescending(i => i.requesttime).ToList();
                }
                return _authentications;
            }
        }

        public ICollection<KeyValuePair<DeviceTechId, string>> DeviceTechIds => EnumNames.DeviceTechIdNames;

        private ObservableCollection<activity> _allActivities = null;
        /// <summary>
        /// Only activities with passpresence true are offered; the collection is built on first
        /// read and then kept.
        /// </summary>
        public ObservableCollection<activity> AllActivities => _allActivities ?? (_allActivities = new ObservableCollection<activity>(dbctx.activities.Where(a => a.passpresence == true).OrderBy(a => a.name)));
        private ObservableCollection<activity> _devActivities = null;
        /// <summary>
        /// Copy of the device's linked activities in their current order; edits to it are written
        /// back only in Save.
        /// </summary>
        public ObservableCollection<activity> DevActivities => _devActivities ?? (_devActivities = new ObservableCollection<activity>(CurrentItem.authentdevactivities.Select(d => d.activity)));

        public AuthentDeviceVM(Func<CsbehereDbContext, (authentdevice, bool)> itemgetter) : base(itemgetter)
        {
            // The backing fields are set directly, so no setter and no query fires; the default
            // interval is the current month, e.g. the 1st to the 30th in a 30-day month.
            _intervalFrom = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            _intervalTo = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(1).AddDays(-1);

            // Loads both sets into the context so AllDeviceGroups and AllAreas, which read Local,
            // are not empty.
            dbctx.devicegroups.Load();
            dbctx.areas.Load();
        }

        protected override bool Save()
        {
            // DevActivities must be read before Clear, because on first read it copies from
            // authentdevactivities, which would then be empty.
            var devActivities = DevActivities;
            CurrentItem.authentdevactivities.Clear();
            for (short m = 0; m < devActivities.Count; m++)
            {
                // Priority is the position in DevActivities: the first activity gets 0, the second
                // 1, and so on.
                CurrentItem.authentdevactivities.Add(new authentdevactivity { activity = devActivities[m], priority = m });
            }
            // AllRoles is computed from CurrentItem on every read, so this notice makes bindings
            // fetch it again.
            RaisePropertyChanged(nameof(AllRoles));
            return base.Save();
        }

        protected override void CreateContextButtons(List<ButtonData> list)
        {
            base.CreateContextButtons(list);
            list.Add(new ButtonData { Action = DoCheckAccess, Label = Labels.KontrolaPristupu, Drawing = (Drawing)Application.Current.FindResource("_266_questionDrawingGroup") });
        }

        private void DoCheckAccess()
        {
            List<person> result;
            using (var ctx = new CsbehereDbContext())
            {
                // Uses its own short-lived context; the device id goes in through the interpolated
                // string, and only persons for whom canaccess_pad returns 1 at the server's
                // current time are kept.
                result = ctx.persons.FromSqlInterpolated($"select * from persons where dbo.canaccess_pad(getdate(), {CurrentItem.authentdeviceid}, personid) = 1").ToList();
            }

            // Names are joined one per line into the message; an empty result shows that nobody
            // passes.
            if (result.Any())
                MessageBox.Show(string.Format(Labels.PruchodPovolenTemtoOsobam_0, string.Join("\n", result.Select(p => p.firstnamelastname))));
            else
                MessageBox.Show(Labels.ZarizenimNikdoNeprojde);
        }

        public IEnumerable<roleandacint> AllRoles => CurrentItem.rolesbydeviceandarea(dbctx);

        private void updateAuthentications()
        {
            // Resetting the cache and raising the change makes bound views call the getter, which
            // queries again with the current interval.
            _authentications = null;
            RaisePropertyChanged("Authentications");
        }
    }
}
