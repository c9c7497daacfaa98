/*
 * Backs the detail view of a single activity, editing CurrentItem through the dbctx context
 * supplied by ItemVMBase. The related lists (device groups, authentication devices, roles, people
 * and teams) are built lazily on first read and cached in fields. Code that changes the underlying
 * entity collections resets a cache to null and raises its property change, so the view rebuilds
 * it. The authentications list is filtered by an IntervalFrom/IntervalTo window that defaults to
 * the current month and is requeried whenever either bound changes. Validate, Save and
 * CurrentItemPropertyChanged extend the base flow with rules that tie passpresence to device links
 * and appordering to ShowInApp.
 */
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;
using JalnoTro;
using Csbehere.commoncs;
using Csbehere.Modules.Areas;
using Csbehere.Properties;
using Csbehere.Utils;
using Microsoft.Win32;
using SharpVectors.Converters;
using SharpVectors.Renderers.Wpf;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using DLog = System.Diagnostics.Debug;

namespace Csbehere.Modules.Activities
{
    public class ActivityVM : ItemVMBase<activity>
    {
        private ObservableCollection<devgroupactivity> _activityDevicegroup;
        public ObservableCollection<devgroupactivity> ActivityDevicegroup
        {
            get
            {
                // The collection constructor copies the entity's current links. Later changes to
                // CurrentItem.devgroupactivities are not seen until _activityDevicegroup is set to
                // null and the property is raised again, as CurrentItemPropertyChanged does.
                return _activityDevicegroup ?? (_activityDevicegroup = new ObservableCollection<devgroupactivity>(CurrentItem.devgroupactivities));
            }
        }

        private ObservableCollection<authentdevactivity> _activityAuthDevices;
        public ObservableCollection<authentdevactivity> ActivityAuthDevices
        {
            get
            {
                // Cached the same way as ActivityDevicegroup, and reset the same way when the
                // links are cleared.
                return _activityAuthDevices ?? (_activityAuthDevices = new ObservableCollection<authentdevactivity>(CurrentItem.authentdevactivities));
            }
        }

        private ItemsAndChecked<role> _activityRoles;
        public ItemsAndChecked<role> ActivityRoles
        {
            get
            {
                // Built once from all roles sorted by name, together with the roles already
                // assigned to CurrentItem.
                return _activityRoles ?? (_activityRoles = new ItemsAndChecked<role>(dbctx.roles.OrderBy(r => r.name).ToList(), CurrentItem.roles));
              
            }
        }

        private ItemsAndChecked<person> _activityPeople;
        public ItemsAndChecked<person> ActivityPeople
        {
            get
            {
                if (_activityPeople == null)
                {
                    // Loads every person with the team included, so team data arrives in the same
                    // query as the people.
                    _activityPeople = new ItemsAndChecked<person>(

                                    dbctx.persons.Include(p => p.team)
                                    .ToList(),
                                    CurrentItem.persons);
                }
                return _activityPeople;
            }
        }

        private ItemsAndChecked<team> _activityTeams;
        public ItemsAndChecked<team> ActivityTeams
        {
            get
            {
                // Teams are passed in database order, without sorting.
                return _activityTeams ?? (_activityTeams = new ItemsAndChecked<team>(dbctx.teams.ToList(), CurrentItem.teams));
            }   
        }

        private List<authentication> _authentications;
        public List<authentication> Authentications
        {
            get
            {
                if (_authentications == null)
                {
                    // The first read runs the query; updateAuthenticationsView fills
                    // _authentications and raises the change itself.
                    updateAuthenticationsView();
                }
                return _authentications;
            }
        }

        private DateTime? _intervalFrom;
        public DateTime? IntervalFrom
        {
            get
            {
                return _intervalFrom;
            }
            set
            {
                // Assigning an equal value returns early, so the authentications query runs only
                // when the value really changes.
                if (_intervalFrom == value)
                {
                    return;
                }
                _intervalFrom = value;

                RaisePropertyChanged("IntervalFrom");

                updateAuthenticationsView();
            }
        }

        private DateTime? _intervalTo;
        public DateTime? IntervalTo
        {
            get
            {
                return _intervalTo;
            }
            set
            {
                if (_intervalTo == value)
                {
                    return;
                }
                _intervalTo = value;

                RaisePropertyChanged("IntervalTo");
                // Each change of either bound requeries the database.
                updateAuthenticationsView();
            }
        }

        public ActivityVM()
            : base()
        {
            // The bounds are assigned to the fields directly, so construction raises no change
            // notification and runs no query. In a 30-day month the window runs from day 1 to day
            // 30, both at midnight.
            _intervalFrom = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            // The first day of next month minus one day gives the last day of the current month,
            // whatever its length.
            _intervalTo = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(1).AddDays(-1);

            // Loads every device group into the shared context up front.
            dbctx.devicegroups.Load();
        }

        public override string TabTitle
        {
            get { return Labels.Aktivita + ": " + CurrentItem.name; }
        }

        protected override bool Validate()
        {
            // The base rules are checked first; a failure there stops before the activity-specific
            // checks.
            if (!base.Validate())
            {
                return false;
            }
            if (!CurrentItem.passpresence)
            {
                if (CurrentItem.devgroupactivities.Any()
                    || CurrentItem.authentdevactivities.Any())
                {
                    // A non-pass activity that still has device links raises an exception instead
                    // of returning false. CurrentItemPropertyChanged normally clears these links
                    // when passpresence is switched off.
                    throw new Exception("Nekonzistence v nastaveni pruchodova prezence/identifikacni zarizeni!");
                }
            }
            // The undecided presence mode counts as no choice; the user must pick a mode before
            // saving.
            if (CurrentItem.presencemode == PresenceMode.nerozhodne)
            {
                MessageBox.Show(Labels.ZadejteModPritomnosti);
                return false;
            }
            // ShowInApp set to true with no appordering is rejected, because turning ShowInApp on
            // does not assign an order by itself.
            if (ShowInApp && !CurrentItem.appordering.HasValue)
            {
                MessageBox.Show(Labels.ZadejtePoradiVMobApp);
                return false;
            }
            return true;
        }

        protected override bool Save()
        {
            if (base.Save())
            {
                // After a successful base save, the change flags of the three checked lists are
                // cleared. These fields are read directly here, not through their lazy getters.
                _activityPeople.ItemChangedFlag = false;
                _activityTeams.ItemChangedFlag = false;
                _activityRoles.ItemChangedFlag = false;
                return true;
            }
            return false;

        }

        protected override void CurrentItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.CurrentItemPropertyChanged(sender, e);

            // Only a change of passpresence to false that leaves device links behind needs
            // handling here.
            if (e.PropertyName == "passpresence")
            {
                if (!CurrentItem.passpresence)
                {
                    if (CurrentItem.devgroupactivities.Any()
                    || CurrentItem.authentdevactivities.Any())
                    {
                        // Builds the list of group and device names shown in the warning.
                        IEnumerable<string> associatedStrings = CurrentItem.devgroupactivities.Select(dga => dga.devicegroup.name).Concat(
                            CurrentItem.authentdevactivities.Select(ada => ada.authentdevice.name));

                        if (MessageBox.Show(string.Format(Labels.AktivitaNepruchodovaOdstranitUZarizeni, string.Join(", ", associatedStrings)),
                            Labels.Pozor, MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.OK)
                        {
                            if (CurrentItem.devgroupactivities.Any())
                            {
                                // On OK both link collections are emptied, and their cached views
                                // are dropped and raised again, so the next read rebuilds them
                                // empty.
                                CurrentItem.devgroupactivities.Clear();
                                _activityDevicegroup = null;
                                RaisePropertyChanged("ActivityDevicegroup");
                            }
                            if (CurrentItem.authentdevactivities.Any())
                            {
                                CurrentItem.authentdevactivities.Clear();
                                _activityAuthDevices = null;
                                RaisePropertyChanged("ActivityAuthDevices");
                            }
                        }
                        else
                        {
                            // On Cancel the flag is set back. If the entity raises a change for
                            // this, the handler runs again, sees passpresence true and does
                            // nothing.
                            CurrentItem.passpresence = true;
                        }
                    }
                }
            }
        }

        private void updateAuthenticationsView()
        {
            // Takes the authentications of this activity whose deletedwtc is null and lets the
            // interval filter narrow them. The upper bound is passed one day after _intervalTo, so
            // a To of day 30 at midnight goes in as midnight of the following day. A null bound
            // stays null.
            _authentications = AuthenticationsIntervalFilter.AuthenticationsFilterElletra(
                dbctx.authentications.Where(a => a.activityid == CurrentItem.activityid && a.deletedwtc == null),
                _intervalFrom,
                _intervalTo?.AddDays(1)).ToList();
            // Raised on every refresh, including the lazy first load from the Authentications
            // getter.
            RaisePropertyChanged("Authentications");
        }

        private bool? showinapp = null;
        public bool ShowInApp
        {
            get
            {
                // Set once from whether CurrentItem has an appordering; after that the field
                // decides the value, not the entity.
                if (!showinapp.HasValue)
                {
                    showinapp = CurrentItem.appordering.HasValue;
                }
                return showinapp.Value;
            }
            set
            {
                showinapp = value;
                // Turning it off clears appordering. Turning it on leaves appordering empty until
                // the user enters one, which Validate enforces. No property change is raised here.
                if (!value)
                {
                    CurrentItem.appordering = null;
                }
            }
        }

        public ICommand SelectSvg
        {
            get
            {
                // Each read of SelectSvg creates a new command object.
                return new RelayCommand(() =>
                {
                    OpenFileDialog ofd = new OpenFileDialog { DefaultExt = "svg", Filter = Labels.SouborySVGAVsechnySoubory };
                    var dr = ofd.ShowDialog();
                    if (dr == true)
                    {
                        var input = File.ReadAllBytes(ofd.FileName);
                        try
                        {
                            // A trial conversion into a discarded stream checks that the file
                            // parses as SVG. On failure the message is shown and the existing
                            // image is kept.
                            new SharpVectors.Converters.StreamSvgConverter(new WpfDrawingSettings()).Convert(new MemoryStream(input), new MemoryStream());
                        }
                        catch (Exception e)
                        {
                            MessageBox.Show(Labels.NeplatnySvgSoubor + e.Message);
                            return;
                        }

                        // Only the raw file bytes are stored; SvgStream is raised again so the
                        // view reloads the image.
                        CurrentItem.svgimage = input;
                        RaisePropertyChanged("SvgStream");
                    }
                });
            }
        }

        public Stream SvgStream
        {
            get
            {
                if (CurrentItem.svgimage != null)
                {
                    // Each read returns a fresh stream over the stored bytes, so every consumer
                    // gets its own read position.
                    return new MemoryStream(CurrentItem.svgimage);
                }
                else
                {
                    return null;
                }
            }
        }

        public List<KeyValuePair<int, string>> WiegandActivities
        {
            get
            {
                // Returns the shared list from Constants, not a copy.
                return Constants.WiegandActivitiesList;
            }
        }

        public IEnumerable ActivityCategories
        {
            get
            {
                // AsEnumerable moves the projection into memory, where the create calls run. An
                // entry with a null category and a "no category" label is appended after the
                // name-sorted categories. A new list is built on each read.
                return dbctx.activitycategories.OrderBy(ac => ac.name).AsEnumerable().Select(ac => ItemAndText<activitycategory, string>.create(ac, ac.name))
                    .Concat(new[] { ItemAndText<activitycategory, string>.create(null, Labels.BezKategorie) }).ToList();
            }
        }
    }
}
