/*
 * A user control for browsing authentication records (passes) over a date range and marking them
 * as deleted. Its view model loads the records and discarded SD entries in one batch of future
 * queries, then filters the grid's default view by the people checked in the person tree, by the
 * selected devices and terminals, and by deleted state. Changing StartDate or EndDate reloads from
 * the database, while changes to the device, state or people filters only refresh the view. The
 * constructor restores the logged person's saved device choices, and SaveCheckboxesCommand writes
 * them back. Deleting never removes rows: each affected person gets one worktimechange, and their
 * authentications point to it through deletedwtc.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using Lantavex.Base;
using JalnoTro;
using System.Windows.Controls;
using CSBeHereEFPlus;
using Csbehere.CommonControls;
using Csbehere.SpecificControls;
using Csbehere.Modules.AuthentDevices;
using System.Collections.ObjectModel;
using System.Windows.Data;
using CSBeHereReports;

using System.Windows;
using Z.EntityFramework.Plus;
using Csbehere.Utils;
using Lantavex.UI.Desktop;
using System.Data.Entity;

namespace Csbehere.Modules.Authentications
{
    [AuthenticationsModuleInfo]
    public partial class AuthenticationsV : System.Windows.Controls.UserControl
    {
        public AuthenticationsV()
        {
            InitializeComponent();

            this.DataContext = new AuthenticationsVM(Grid);
        }

    }

    public class AuthenticationsVM : TableVMBaseAnc_Comparable<authentication>
    {
        /// <summary>
        /// Backing field; FillItems replaces the whole collection on every load.
        /// </summary>
        ObservableCollection<discardedsdentry> _failedSdWrites;

        public PersonGroupByTreeVM PersonTree { get; }

        /// <summary>
        /// Replaced as a whole rather than edited in place, so the notification is what makes
        /// bindings see the new list.
        /// </summary>
        public ObservableCollection<discardedsdentry> FailedSdWrites
        {
            get { return _failedSdWrites; }
            set
            {
                _failedSdWrites = value;
                OnPropertyChanged(nameof(FailedSdWrites));
            }
        }


        bool _onlyselecteddevices;
        /// <summary>
        /// Only a real change refreshes the view. The constructor writes _onlyselecteddevices
        /// directly, which skips this refresh.
        /// </summary>
        public bool OnlySelectedDevices
        {
            get { return _onlyselecteddevices; }
            set
            {
                if (value != _onlyselecteddevices)
                {
                    _onlyselecteddevices = value;
                    Refilter();
                }
            }
        }

        /// <summary>
        /// Mixes real authent devices, terminals and the NoDevice entry. Both the filter and the
        /// save command read it.
        /// </summary>
        public ObservableCollection<authentdeviceorterminal> SelectedDevices { get; }

        /// <summary>
        /// Re-runs FilterPeopleAndDevice over the current Items without touching the database.
        /// </summary>
        void Refilter()
        {
            CollectionViewSource.GetDefaultView(this.Items).Refresh();
        }

        public enum authenticationstatefilter
        {
            All,
            NonDeleted,
            Deleted
        }

        /// <summary>
        /// Starts as NonDeleted, which the constructor sets.
        /// </summary>
        authenticationstatefilter _AuthStateFilter;
        public authenticationstatefilter AuthStateFilter
        {
            get => _AuthStateFilter;
            set
            {
                if (_AuthStateFilter != value)
                {
                    _AuthStateFilter = value;
                    Refilter();
                }
            }
        }

        public KeyValueList<authenticationstatefilter, string> AuthenticationStates { get; }

        public AuthenticationsVM(System.Windows.Controls.DataGrid maingrid) : base(maingrid)
        {
            this.PersonTree = new PersonGroupByTreeVM("AuthenticationsWithDutyOnly", "AuthenticationsPresentOnly", "AuthenticationsGroupingIndex", "AuthenticationsPeople", null, false, false, false, null);
            _AuthStateFilter = authenticationstatefilter.NonDeleted;
            AuthenticationStates = new KeyValueList<authenticationstatefilter, string>()
            {
                {authenticationstatefilter.All, Csbehere.Properties.Labels.Vsechny},
                {authenticationstatefilter.NonDeleted, Csbehere.Properties.Labels.Nesmazane},
                {authenticationstatefilter.Deleted, Csbehere.Properties.Labels.Smazane},
            };

            // Sets the backing fields, not the properties, so FillItems is not called from here.
            // The default range is a single day, today.
            startdate = DateTime.Today;
            enddate = DateTime.Today;

            using (var ctx = new CsbehereDbContext())
            {
                SelectedDevices = new ObservableCollection<authentdeviceorterminal>();
                // Three Z.EntityFramework.Plus futures are queued on one context. They run
                // together when the first value is read.
                var fut_checkboxes = CSBeHereFutures.PreparePersonCheckboxes(ctx, App.LoggedPersonId, new string[] { "AuthenticationsOnlySelectedDevices", "AuthenticationsWithoutDevice" });
                var fut_terminals = CSBeHereFutures.PersonSettingsTerminalList(ctx, App.LoggedPersonId, "AuthenticationsDevices").Future_Empty();
                var fut_authentdevices = CSBeHereFutures.PersonSettingsAuthentDeviceList(ctx, App.LoggedPersonId, "AuthenticationsDevices").Future_Empty();

                // A null result, meaning nothing was saved, keeps the field's current value, which
                // is false at this point.
                _onlyselecteddevices = fut_checkboxes["AuthenticationsOnlySelectedDevices"] ?? OnlySelectedDevices;

                // Comparing with true treats a missing (null) setting as unchecked, so NoDevice is
                // added only when it was saved as true.
                if (fut_checkboxes["AuthenticationsWithoutDevice"] == true)
                    SelectedDevices.Add(authentdeviceorterminal.NoDevice);
                // WhereNotNull drops null entries from the saved device list. The terminal list
                // below is used as returned.
                foreach (authentdevice ad in fut_authentdevices.Value().WhereNotNull())
                    SelectedDevices.Add(new authentdeviceorterminal(ad));
                foreach (terminal t in fut_terminals.Value())
                    SelectedDevices.Add(new authentdeviceorterminal(t));

            }

            // Device changes only affect visible rows while OnlySelectedDevices is on, so the view
            // is refreshed only then.
            this.SelectedDevices.CollectionChanged += (s, e) => { if (OnlySelectedDevices) Refilter(); };

            this.PersonTree.CheckedPeople.CollectionChanged += (s, e) => Refilter();

            // Enabled only while a person is logged in. It saves the tree's checkboxes first, then
            // this module's flags and device lists in one SaveChanges.
            this.SaveCheckboxesCommand = new Lantavex.UI.Generic.RelayCommand(() =>
            {
                PersonTree.SaveCheckboxesCommand.Execute(null);

                using (var ctx = new CsbehereDbContext())
                {
                    // Single throws if the logged person's row is missing.
                    person pers = ctx.persons.Single(p => p.personid == App.LoggedPersonId.Value);

                    pers.checkboxes["AuthenticationsOnlySelectedDevices"] = OnlySelectedDevices;

                    PersonSettingsSetter psetter = new PersonSettingsSetter(ctx, App.LoggedPersonId.Value, "AuthenticationsDevices");
                    // Device ids and terminal ids are stored as separate lists. The NoDevice entry
                    // is saved as the AuthenticationsWithoutDevice flag instead.
                    psetter.SetAuthentDevices(SelectedDevices.Where(sd => sd.dev != null).Select(sd => (int?)sd.dev.authentdeviceid).ToArray());
                    psetter.SetTerminals(SelectedDevices.Where(sd => sd.ter != null).Select(sd => (int?)sd.ter.terminalid).ToArray());
                    pers.checkboxes["AuthenticationsWithoutDevice"] = SelectedDevices.Contains(authentdeviceorterminal.NoDevice);

                    ctx.SaveChanges();
                }

            }, () => App.LoggedPersonId.HasValue);

        }

        protected override string GenericTitle => Csbehere.Properties.Labels.Pruchody;

        /// <summary>
        /// Every lookup table is queued as a future on the same context, so the whole batch runs
        /// once, when the authentication list is enumerated.
        /// </summary>
        protected override void FillItems()
        {
            using (var ctx = new CsbehereDbContext())
            {
                ctx.persongroups.Future();

                ctx.relocationrules.Future();
                ctx.areas.Future();
                ctx.zones.Future();
                ctx.activities.Future();
                ctx.terminals.Future();
                ctx.authentdevices.Future();

                var fut_failedSdWrites = ctx.discardedsdentries.Include(dse => dse.controller).Future();

                // The end bound is the day after EndDate, so the whole end day is covered; for
                // example, EndDate day 5 passes day 6. A null EndDate passes null. Rows come
                // newest first.
                Items = new ObservableCollection<authentication>(ctx.authentications
                    .AuthenticationsFilterElletra(StartDate, EndDate?.AddDays(1))
                    .Include(a => a.person)
                    .Include(a => a.deletedwtc)
                    .Include(a => a.personkey)
                    .Include(a => a.terminal_buttons)
                    .Include(a => a.authenticationexport)
                    .OrderByDescending(a => a.requesttime)
                    .Future());
                // Each load gives a new list, so its default view takes the people, device and state filter again.
                CollectionViewSource.GetDefaultView(Items).Filter = FilterPeopleAndDevice;

                // Reads each navigation property while the context is still open. The values
                // themselves are discarded.
                foreach (var item in Items)
                {
                    var re = item.area;
                    var rec = item.person?.persongroup;
                    var rat = item.activity;
                    var rd = item.authentdevice;
                    var rr = item.relocationrule;
                }

                // This future already ran in the same batch as the authentications, so it needs no
                // second round trip.
                FailedSdWrites = new ObservableCollection<discardedsdentry>(fut_failedSdWrites);
            }
        }

        /// <summary>
        /// Each get builds a new predicate that reads the current filter state every time it is
        /// evaluated.
        /// </summary>
        public Predicate<object> FilterPeopleAndDevice
        {
            get
            {
                return (obj) =>
                {
                    authentication auth = (authentication)obj;

                    // A row passes only if its person is checked. An empty CheckedPeople hides
                    // every row.
                    bool bPeople = this.PersonTree.CheckedPeople.Any(cp => cp?.personid == auth.personid);

                    bool bDevice;
                    // A row is hidden only when all four conditions hold. The filter must be on.
                    // The row must not be a no-device row while NoDevice is selected. Its device
                    // must not be selected, and its terminal (through terminal_buttons) must not
                    // be selected. For example, a row with neither authentdeviceid nor
                    // terminalbuttonid passes only if NoDevice is selected. Otherwise the first
                    // clause holds, the two null checks make the last two hold, and the row is
                    // hidden.
                    if (this.OnlySelectedDevices
                        && (auth.authentdeviceid != null || (auth.terminalbuttonid != null || !SelectedDevices.Contains(authentdeviceorterminal.NoDevice)))
                        && (auth.authentdeviceid == null || !SelectedDevices.Any(d => d.dev != null && d.dev.authentdeviceid == auth.authentdeviceid))
                        && (auth.terminalbuttonid == null || !SelectedDevices.Any(d => d.ter != null && d.ter.terminalid == auth.terminal_buttons.terminalid))
                        )
                        bDevice = false;
                    else
                        bDevice = true;

                    bool bType;
                    switch (AuthStateFilter)
                    {
                        case authenticationstatefilter.All: bType = true; break;
                        case authenticationstatefilter.Deleted: bType = auth.deletedwtcid != null; break;
                        case authenticationstatefilter.NonDeleted: bType = auth.deletedwtcid == null; break;
                        // Reached only for enum values outside the three defined ones.
                        default: throw new Exception("authstatefilter unexpected");
                    }

                    return bPeople && bDevice && bType;
                };
            }
        }

        protected override bool DeleteCheck(IEnumerable<authentication> tobedeleted)
        {
            // CanDelete already excludes these rows, so reaching either throw means the selection
            // bypassed it.
            if (tobedeleted.Any((a) => a.deletedwtc != null))
                throw new InvalidOperationException("already deleted?!");

            if (tobedeleted.Any((a) => a.personid == null))
                throw new InvalidOperationException("authentications without person don't need to be deleted");

            // Permission is checked once over the distinct person ids. A refusal shows a message
            // and cancels. Otherwise the user must confirm with Yes.
            if (CsbehereDbContext.CanPersonChangePassPresenceOfOtherPersons_Static(App.LoggedPersonId, tobedeleted.Select(a => a.personid.Value).Distinct()) == false)
            {
                MessageBox.Show(Csbehere.Properties.Labels.NeniPravoProMazaniPruchodu);
                return false;
            }

            return MessageBox.Show(Csbehere.Properties.Labels.OpravduOdstranitPruchody, Csbehere.Properties.Labels.OdstraneniPruchodu, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes;
        }

        protected override void RemoveItemsFromDB(CsbehereDbContext ctx, List<authentication> authentication)
        {
            // Groups rows by person, so each person gets one worktimechange. For example, three
            // rows for two people create two changes. personid.Value relies on DeleteCheck having
            // rejected rows without a person.
            var lpers = authentication.ToLookup(a => a.personid.Value);

            // Null when nobody is logged in, in which case every change gets an authorization.
            // Otherwise only people in this set get one.
            var pwtneditable = App.LoggedPersonId == null ? null : new HashSet<int>(ctx.GetPersonsWithChangablePassPresence(App.LoggedPersonId.Value).Select(p => p.relatedpersonid));

            foreach (var pers in lpers)
            {
                var wgc = new worktimechange() { madeat = DateTime.Now, madeby = App.LoggedPersonId, changetype = WorkTimeChangeType.DeleteAuthentication, personid = pers.Key };

                if (pwtneditable == null || pwtneditable.Contains(pers.Key))
                {
                    wgc.presauth = new presenceauthorization();
                    wgc.presauth.authorizedat = DateTime.Now;
                    wgc.presauth.authorizedby = App.LoggedPersonId;
                }
                ctx.worktimechanges.Add(wgc);


                foreach (var auth in pers)
                {
                    // Sets both the displayed item and the copy tracked by this context. The
                    // displayed item came from another context, so only the tracked copy is saved.
                    // Each Single costs one query per row.
                    auth.deletedwtc = wgc;
                    var dbauths = ctx.authentications.Single(a2 => a2.authenticationid == auth.authenticationid);
                    dbauths.deletedwtc = wgc;

                }
            }

            // A single SaveChanges writes all the changes and updates together.
            ctx.SaveChanges();
        }

        protected override void ApplyRemovedItems(IEnumerable<authentication> a)
        {
            switch (AuthStateFilter)
            {
                //v tomto přehledu se odstraňují mazání -> skrytí
                case authenticationstatefilter.NonDeleted:
                    base.ApplyRemovedItems(a);
                    break;

                //V tomto je to chybný stav -> vyhodíme výjimku
                case authenticationstatefilter.Deleted: 
                    throw new System.InvalidOperationException("deleting in filter state deleted?! wtf?");

                //v tomto filtru se nic nahrazuje -> nic nedělat
                case authenticationstatefilter.All: break;

                //Jinak se tu objeví v nejlepším případě chybná hláška
                default: throw new System.ApplicationException("unknown AuthStateFilter");
            }
        }

        DateTime? startdate;
        public DateTime? StartDate
        {
            // Every set reloads from the database, even when the value is unchanged, and then
            // raises the notification.
            get => startdate; set
            {
                startdate = value;
                FillItems();
                OnPropertyChanged(nameof(StartDate));
            }
        }
        DateTime? enddate;
        public DateTime? EndDate
        {
            get => enddate; set
            {
                enddate = value;
                FillItems();
                OnPropertyChanged(nameof(EndDate));
            }
        }

        /// <summary>
        /// Rows can never be edited or inserted; deletion is the only change.
        /// </summary>
        internal override bool CanEditSpecific(authentication a)
        {
            return false;
        }


        internal override bool CanInsert => false;

        /// <summary>
        /// Offered only when every selected row is undeleted and has a person, the same conditions
        /// DeleteCheck throws on.
        /// </summary>
        internal override bool CanDelete => base.CanDelete && SelectedItemsTyped.All(a => a.deletedwtc == null && a.personid != null);

        public System.Windows.Input.ICommand SaveCheckboxesCommand { get; }

        protected override void CreateContextButtons(List<ButtonData> list)
        {
            base.CreateContextButtons(list);

            // Adds a save-filter button bound to SaveCheckboxesCommand next to the base buttons.
            list.Add(new ButtonData() { Command = SaveCheckboxesCommand, Label = Properties.Labels.UlozitFiltr, Drawing = (System.Windows.Media.Drawing)System.Windows.Application.Current.FindResource("DG_Save"), HasFeedBack = true });
        }
    }
}
