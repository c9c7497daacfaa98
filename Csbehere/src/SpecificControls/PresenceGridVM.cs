/*
 * Loads presence data for a fixed set of person ids over one date interval and exposes it both as
 * per-person months and as per-day rows. The constructor stores the ids and interval and loads at
 * once. Every PersonMonth gets SetBusyAndRefresh as its callbacks, so actions inside any month
 * rerun the whole load, which replaces both lists and raises their change notifications.
 */
using Lantavex.UI.Generic;
using Csbehere.Data.Other;
using JalnoTro;
using MilaLio;
using MilaLio.Data;
using MilaLio.Utils;
using System.Collections.Generic;
using System.Linq;
using Z.EntityFramework.Plus;

namespace Csbehere.SpecificControls
{
    public class PresenceGridVM : Lantavex.Base.VMBase
    {
        public List<GridDayRowVM> PeopleDays
        {
            get => _peopleDay;
            set => SetProperty(ref _peopleDay, value, nameof(PeopleDays));
        }
        public List<PersonMonth> Months
        {
            get => _months;
            set => SetProperty(ref _months, value, nameof(Months));
        }

        private List<GridDayRowVM> _peopleDay;
        private List<PersonMonth> _months;

        private readonly int[] People;
        private readonly Interval DisplayRange;

        public PresenceGridVM(int[] apeople, Interval adisplayrange)
        {
            People = apeople;
            DisplayRange = adisplayrange;
            refreshPeoplePresence();
        }

        private void SetBusyAndRefresh()
        {
            AppBusyManager.SetBusyState();
            refreshPeoplePresence();
        }

        private void refreshPeoplePresence()
        {
            var dbcontext = new CsbehereDbContext();
            // Future defers this query for batching by Z.EntityFramework.Plus, and it runs at the
            // ToList below. It keeps visible persons whose id is in People, sorted by last and
            // then first name.
            var dbpersons = dbcontext.GetVisiblePersons(App.LoggedPersonId).Where(vp => People.Contains(vp.personid)).OrderBy(vp => vp.lastname).ThenBy(vp => vp.firstname).Future();
            //list can be empty
            
            PresenceComputer pc = new PresenceComputer(dbcontext, DisplayRange.From, DisplayRange.To, People);

            var pp = PresenceUtils.FindPresenceAndPauses(pc);
            var hpps = PresenceGridUtils.FindHolidayPresence(pc);

            // Each person is matched by personid to at most one presence entry and one holiday
            // entry. SingleOrDefault throws if there are several, and a person with none gets an
            // empty sequence.
            var peopleMonths = dbpersons.ToList().GroupJoin(pp, p => p.personid, vp => vp.Person.personid, (p, _vp) => new { p, _vp })
                .GroupJoin(hpps, a => a.p.personid, hp => hp.Person.personid, (a, _hp) =>
                new PersonMonth(a.p, DisplayRange, a._vp.SingleOrDefault()?.Presence ?? Enumerable.Empty<PersonPresence>(), _hp.SingleOrDefault()?.Presence ?? Enumerable.Empty<PersonPresence>(), new Lantavex.Base.WeakAction(SetBusyAndRefresh), new Lantavex.Base.WeakAction(SetBusyAndRefresh), new Lantavex.Base.WeakAction(SetBusyAndRefresh), new Lantavex.Base.WeakAction(SetBusyAndRefresh), pc.personshifts[a.p.personid].ToList()))
                .ToList();

            //mutliple days
            var balances = PresenceGridUtils.ComputeBalances(pc);

            // There is one row per whole day in the interval. From March 1 to April 1, both at
            // midnight, gives 31 rows with i from 0 to 30, so every PersonDays list and balance
            // list needs at least 31 entries.
            PeopleDays = Enumerable.Range(0, (DisplayRange.To - DisplayRange.From).Days).Select(i => new GridDayRowVM()
            {
                dayPresences = peopleMonths.ToDictionary(pm => pm.Person.personid, pm => pm.PersonDays[i]),
                balance = balances.ToDictionary(b => b.Key, b => b.Value[i]),
                day = DisplayRange.From.AddDays(i)
            }).ToList();

            Months = peopleMonths;
        }
    }
}
