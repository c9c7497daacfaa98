/*
 * Keeps a live list of the people visible to one viewer who are currently in no area, for WPF
 * binding. The list is loaded from the shared context whenever the viewer is set, then wrapped in
 * its default collection view, which sorts by last name and then first name and applies the team
 * and duty filters. Accepted authentication events from the server connection then add or remove
 * single entries, so the list is patched in place rather than reloaded. Dispose must be called to
 * drop the event subscription.
 */
using JalnoTro;
using CalteTo;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows.Data;

namespace Csbehere.SpecificControls
{
    /// <summary>
    /// ViewModel for displaying list of locked/absent people visible to person
    /// Updating implemented via assync call to server
    /// </summary>
    class AbsentPeopleVM : BaseModel, IDisposable
    {
        #region propertyStorage
        /// <summary>
        /// Created lazily on first use and shared by every instance.
        /// </summary>
        private static Comparer<personstate> _defaultSort;
        private bool _filterTeamOnly = false;
        /// <summary>
        /// True by default, so until it is cleared only people with a duty covering today are
        /// shown.
        /// </summary>
        private bool _filterHasDuty = true;

        private person _person;
        /// <summary>
        /// Default view over the current AbsentPeople list; it is replaced whenever
        /// FindAbsentPeople runs and stays null if no viewer was ever given.
        /// </summary>
        private ListCollectionView _filter;
        private ICollection<personstate> _absentPeople;
        /// <summary>
        /// Context supplied by the creator; it is read on every push event and is never disposed by
        /// this class.
        /// </summary>
        private CsbehereDbContext _ctx;
        #endregion

        #region properties
        /// <summary>
        /// default Comparer for sorting personstates
        /// </summary>
        public static Comparer<personstate> StateSortComparer
        {
            // Compares last names and falls back to first names only when the last names are
            // equal: (B, A) sorts before (B, C), and (A, Z) sorts before both.
            get => _defaultSort ?? (_defaultSort = Comparer<personstate>.Create((x, y) => (x.lastname.CompareTo(y.lastname) == 0 ? x.firstname.CompareTo(y.firstname) : x.lastname.CompareTo(y.lastname))));
        }

        /// <summary>
        /// property that set is on only people in same team to be shown
        /// </summary>
        public bool FilterTeamOnly
        {
            get => _filterTeamOnly;
            set
            {
                // SetProperty returns true only on a real change, so the view is refiltered only
                // then; PersonFilter reads the field, not the property.
                if (SetProperty(ref _filterTeamOnly, value, nameof(FilterTeamOnly)))
                {
                    _filter.Refresh();
                }
            }
        }

        /// <summary>
        /// property that set is on only people who has personduty till whole day
        /// </summary>
        public bool FilterHasDuty
        {
            get => _filterHasDuty;
            set
            {
                if (SetProperty(ref _filterHasDuty, value, nameof(FilterHasDuty)))
                {
                    _filter.Refresh();
                }
            }
        }

        /// <summary>
        /// user, that see the list
        /// </summary>
        public person Person
        {
            get => _person;
            set
            {
                // Changing the viewer rebuilds the list and its view from scratch.
                if (SetProperty(ref _person, value, nameof(Person)))
                {
                    FindAbsentPeople();
                }
            }
        }

        /// <summary>
        /// List with found absent persons
        /// </summary>
        public ICollection<personstate> AbsentPeople
        {
            get => _absentPeople;
            // Only FindAbsentPeople replaces the list; push events mutate the existing instance
            // instead.
            private set => SetProperty(ref _absentPeople, value, nameof(AbsentPeople));
        }
        #endregion

        #region constructors
        public AbsentPeopleVM(CsbehereDbContext ctx, person person)
        {
            _ctx = ctx;
            // Assigned through the field so that the setter's load does not run; the explicit call
            // below does it once.
            _person = person;
            FindAbsentPeople();
            // The process-wide connection holds this handler, which keeps the instance reachable
            // until Dispose removes it.
            CSBehereSrvConnection.Instance.OnAuthentication += ServerConnections_OnAuthentication;
        }
        #endregion

        #region methods
        /// <summary>
        /// Delegate for subscribe to server push messages 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ServerConnections_OnAuthentication(object sender, AuthenticationEventArgs e)
        {
            authentication authinfo;

            // Without a viewer no list was loaded.
            if (_person is null)
                return;

            try
            {
                // A separate short-lived context does the lookup; any failure while loading makes
                // the event be ignored.
                using (var ctx = new CsbehereDbContext())
                {
                    authinfo = ctx.authentications.Where(a => a.authenticationid == e.AuthenticationID).Include(a => a.person).Include(a => a.authentdevice).SingleOrDefault();
                }
            }
            catch
            {
                return;
            }

            // Unknown or rejected authentications change nothing.
            if (authinfo is null || !authinfo.accepted)
                return;

            if (authinfo.personid != null)
            {
                // A missing target area counts as being in no area, the same state that
                // FindAbsentPeople selects with area == null.
                if (authinfo.toareaid == null)
                {
                    //někdo odešel, načítám údaje
                    personstate p = _ctx.visiblepersons.Include(vp => vp.relatedperson.personstate.person).Include(vp => vp.relatedperson.personstate.area).SingleOrDefault(vp => vp.masterpersonid == _person.personid && vp.relatedpersonid == authinfo.personid)?.relatedperson?.personstate;

                    // Looking the person up through the viewer's visiblepersons yields null for
                    // people the viewer cannot see, so they are skipped. The Any check prevents a
                    // second entry, which would make SingleOrDefault in the removal branch throw.
                    // If the person is not in the list, Remove gets null and nothing changes.
                    if (p != null && !AbsentPeople.Any(ap => ap.personid == p?.personid))
                        AbsentPeople.Add(p);
                }
                else
                {
                    //někdo přišel
                    AbsentPeople.Remove(AbsentPeople.SingleOrDefault(ps => ps.personid == authinfo.personid));
                }

                // The list is a plain List that raises no change notifications, so the view must
                // be refreshed by hand after each add or remove.
                this._filter.Refresh();
            }
        }

        /// <summary>
        /// Updates collection of absent people
        /// </summary>
        private void FindAbsentPeople()
        {
            if (_person is null)
                return;

            // Projects each visible person to their state, keeps the states with no area and
            // materializes them into a List.
            AbsentPeople = _ctx.GetVisiblePersons(_person.personid).Include(p => p.team).Include(p => p.personduties).Select(p => p.personstate).Where(ps => ps.area == null).ToList();

            // The default view belongs to this list instance, so each reload fetches a fresh view
            // and sets its sort and filter again.
            _filter = System.Windows.Data.CollectionViewSource.GetDefaultView(AbsentPeople) as ListCollectionView;
            _filter.CustomSort = StateSortComparer;
            _filter.Filter = PersonFilter;
        }

        /// <summary>
        /// Method with filter logic
        /// </summary>
        /// <param name="person">personstate object</param>
        /// <returns>true, if the object should be used</returns>
        private bool PersonFilter(object person)
        {
            personstate selPerson = person as personstate;

            // Each enabled filter can only add a reason to exclude the row; with both filters off,
            // every row passes.
            bool filterOut = false;

            if (_filterTeamOnly)
            {
                filterOut |= selPerson.person.teamid != _person?.teamid;
            }

            if (_filterHasDuty)
            {
                // A duty counts when it started on or before today and either has no end or ends
                // today or later. A duty from yesterday with no end keeps the row; one that ended
                // yesterday does not.
                filterOut |= !selPerson.person.personduties.Any(pd => pd.fromdate <= DateTime.Today && (pd.todate == null || pd.todate >= DateTime.Today));
            }

            return !filterOut;
        }
        #region IDisposable Support

        /// <summary>
        /// Makes repeated Dispose calls do nothing.
        /// </summary>
        private bool disposedValue = false;

        /// <summary>
        /// Only the event handler is released; the shared context stays with its owner.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    CSBehereSrvConnection.Instance.OnAuthentication -= ServerConnections_OnAuthentication;
                }
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
        #endregion
    }
}
