/*
 * Shows a read-only table of door openings between two dates, filtered in the view by checked
 * people and, optionally, by selected devices. The constructor restores the device switch and the
 * device list from the logged person's saved settings. Changing StartDate or EndDate reloads the
 * rows from the database. Changing people, devices or the switch only refreshes the default view,
 * which reruns FilterPeopleAndDevice. The save command writes these choices back. Insert, edit and
 * delete are all turned off.
 */
using JalnoTro;
using Lantavex.UI;
using System;
using System.Collections;
using System.Linq;
using System.Windows.Input;
using System.Collections.Generic;
using CalteTo;
using Z.EntityFramework.Plus;
using Csbehere.commoncs;
using Csbehere.CommonControls;
using System.Windows.Controls;
using System.Windows.Data;
using System.Collections.ObjectModel;
using Lantavex.Base;
using System.Data.Entity;
using Csbehere.Utils;
using CSBeHereEFPlus;

namespace Csbehere.Modules.DoorOpenings
{
    /// <summary>
    /// Adds nothing but a tab title to the generic item view model.
    /// </summary>
    class DoorOpeningVM : ItemVMBase<dooropening>
    {
        public override string TabTitle => Csbehere.Properties.Labels.DoorOpening;
    }

    sealed class DoorOpeningsVM :TableVMBase<dooropening, DoorOpeningV, DoorOpeningVM>
    {
        protected override string GenericTitle => Csbehere.Properties.Labels.DoorOpening;

        private bool _onlyselecteddevices=false;
        public bool OnlySelectedDevices
        {
            get { return _onlyselecteddevices; }
            // Refilters only when the value actually changes. The constructor sets the field
            // directly, so no refresh runs before Items exists.
            set { if (SetProperty(ref _onlyselecteddevices, value, nameof(OnlySelectedDevices))) Refilter(); }
        }

        private void Refilter()
        {
            CollectionViewSource.GetDefaultView(Items).Refresh();
        }

        /// <summary>
        /// The Future calls batch the person groups, controllers, devices and the openings query
        /// into one round trip, run when the list is first enumerated.
        /// </summary>
        protected override void FillItems()
        {
            using(var ctx=new CsbehereDbContext())
            {
                ctx.persongroups.Future();
                ctx.controllers.Future();
                ctx.authentdevices.Future();
                // Passes the day after EndDate as the upper bound, so with both dates on today the
                // bound is tomorrow. A null EndDate stays null through the ?. operator.
                var source = ctx.dooropenings.FilterFromTo(StartDate, EndDate?.AddDays(1));
                Items = new ObservableCollection<dooropening>(
                    (from a in source.Include(o=>o.person).Include(o=>o.personkey)
                    orderby a.requesttime descending
                    select a).Future());
                // Each load gives a new list, so its default view takes the people and device filter again.
                CollectionViewSource.GetDefaultView(Items).Filter = FilterPeopleAndDevice;
                // Reads each navigation property while the context is still open, so it is
                // resolved from the rows already loaded before the context is disposed.
                foreach(var p in Items)
                {
                    _ = p.person?.persongroup;
                    _ = p.controller;
                    _ = p.authentdevice;
                }
            }
        }

        public Csbehere.SpecificControls.PersonGroupByTreeVM PersonTree { get; } = new Csbehere.SpecificControls.PersonGroupByTreeVM(null, null, "DoorOpeningsGroupingIndex", "DoorOpeningsPeople", null, false, false, false, null);
        public ObservableCollection<authentdeviceorterminal> SelectedDevices { get; } = new ObservableCollection<authentdeviceorterminal>();

        /// <summary>
        /// A row passes when its person is checked. When OnlySelectedDevices is on, it must also
        /// match a device: a row without a device needs the NoDevice entry selected, and a row with
        /// device 7 needs a selected entry whose device id is 7. Each read builds a new predicate,
        /// but it reads the live collections, so Refresh picks up their current contents.
        /// </summary>
        public Predicate<object> FilterPeopleAndDevice =>
            new Predicate<object>((obj) =>
            {
                var auth = (dooropening)obj;

                var okperson= PersonTree.CheckedPeople.Any(cp => cp?.personid==auth.personid);
                var okdevice = !OnlySelectedDevices ||
                    ((auth.authentdeviceid==null && SelectedDevices.Contains(authentdeviceorterminal.NoDevice))
                    || auth.authentdeviceid != null && SelectedDevices.Any(d => d.dev?.authentdeviceid == auth.authentdeviceid));
                return okperson && okdevice;
            });

        public DoorOpeningsVM(System.Windows.Controls.DataGrid maingrid) : base (maingrid)
        {
            using (var ctx = new CsbehereDbContext())
            {
                var pvals = ctx.PreparePersonCheckboxes(App.LoggedPersonId, "DoorOpeningsOnlySelectedDevices", "DoorOpeningsWithoutDevice");
                var devs = ctx.PersonSettingsAuthentDeviceList(App.LoggedPersonId, "DoorOpeningsDevices").Future_Empty();
                // A missing saved value keeps the default of false.
                _onlyselecteddevices = pvals["DoorOpeningsOnlySelectedDevices"] ?? this.OnlySelectedDevices;
                if(pvals["DoorOpeningsWithoutDevice"] == true)
                {
                    SelectedDevices.Add(authentdeviceorterminal.NoDevice);
                }
                foreach (var dev in devs.Value().WhereNotNull())
                {
                    SelectedDevices.Add(new authentdeviceorterminal(dev));
                }
            }
            // Device changes affect the rows only while device filtering is on.
            SelectedDevices.CollectionChanged += (s, e) =>
            {
                if (OnlySelectedDevices)
                    Refilter();
            };
            PersonTree.CheckedPeople.CollectionChanged += (s, e) =>
            {
                Refilter();
            };
            // Saves the tree's checkboxes first, then the device switch, the device ids and the
            // NoDevice choice in one SaveChanges. Entries whose dev is null are left out of the id
            // list; the NoDevice entry is stored as its own flag instead. The command is enabled
            // only while someone is logged in.
            SaveCheckboxesCommand = new Lantavex.UI.Generic.RelayCommand(
                () => { 
                    PersonTree.SaveCheckboxesCommand.Execute(null);
                    using (var ctx = new CsbehereDbContext())
                    {
                        var person = ctx.persons.Single(p => p.personid == App.LoggedPersonId.Value);
                        person.checkboxes["DoorOpeningsOnlySelectedDevices"] = OnlySelectedDevices;
                        new PersonSettingsSetter(ctx, App.LoggedPersonId.Value, "DoorOpeningsDevices").SetAuthentDevices(SelectedDevices.Where(sd => sd.dev != null).Select(sd => (int?)sd.dev.authentdeviceid).ToArray());
                        person.checkboxes["DoorOpeningsWithoutDevice"] = SelectedDevices.Contains(authentdeviceorterminal.NoDevice);
                        ctx.SaveChanges();
                    }
                },
                () => App.LoggedPersonId != null
                );
        }

        /// <summary>
        /// Both dates start on today, so the first load shows only today's openings.
        /// </summary>
        private DateTime? startdate = DateTime.Today;
        private DateTime? enddate = DateTime.Today;

        /// <summary>
        /// Every delete path throws, matching CanDelete being false.
        /// </summary>
        protected override void RemoveItemsFromDB(CsbehereDbContext ctx, List<dooropening> dooropening)
        {
            throw new InvalidOperationException("Otevření dveří nelze smazat.");
        }

        protected override bool DeleteCheck(IEnumerable<dooropening> items)
        {
            throw new InvalidOperationException("Otevření dveří nelze smazat.");
        }

        public DateTime? StartDate
        {
            get => startdate;
            set
            {
                // Reloads from the database only when the date really changes.
                if (SetProperty(ref startdate, value, nameof(StartDate)))
                {
                    FillItems();
                }
            }
        }
        public DateTime? EndDate
        {
            get => enddate;
            set
            {
                if (SetProperty(ref enddate, value, nameof(EndDate)))
                {
                    FillItems();
                }
            }
        }
        /// <summary>
        /// Rows can never be edited.
        /// </summary>
        internal override bool CanEditSpecific(dooropening d)
        {
            return false;
        }

        internal override bool CanInsert => false;
        internal override bool CanDelete => false;

        public ICommand SaveCheckboxesCommand { get; }
        /// <summary>
        /// Adds a button that runs SaveCheckboxesCommand to the base buttons.
        /// </summary>
        protected override void CreateContextButtons(List<Lantavex.UI.Desktop.ButtonData> list)
        {
            base.CreateContextButtons(list);
            list.Add(new Lantavex.UI.Desktop.ButtonData { Command=SaveCheckboxesCommand, Label=Csbehere.Properties.Labels.UlozitFiltr, Drawing=App.Current.FindResource("DG_Save") as System.Windows.Media.Drawing, HasFeedBack=true });
        }
    }
}
