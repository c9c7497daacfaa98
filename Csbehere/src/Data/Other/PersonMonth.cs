using JalnoTro;
using Lantavex.Base;
using MilaLio.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Csbehere.Data.Other
{
    /// <summary>
    /// One person's presences and block absences over a range, split into one PersonDayVM per
    /// day from the range's start.
    /// </summary>
    public class PersonMonth
    {
        public person Person { get; }
        public Interval Range { get; }
        public IEnumerable<PersonPresence> PersonPresences { get; }
        public IEnumerable<PersonPresence> PersonHolidays { get; }
        public List<PersonDayVM> PersonDays { get; }

        /// <param name="passPresenceChanged">called after a presence of a day is edited or deleted</param>
        /// <param name="presenceAdded">called after a presence is inserted into an empty part of a day</param>
        /// <param name="vacationAdded">called after a block absence is added to a day</param>
        /// <param name="vacationChanged">called after a block absence is edited, deleted or authorized</param>
        public PersonMonth(person person, Interval range, IEnumerable<PersonPresence> presences, IEnumerable<PersonPresence> holidays,
            WeakAction passPresenceChanged, WeakAction presenceAdded, WeakAction vacationAdded, WeakAction vacationChanged,
            List<computepersonshifts_Result> shifts)
        {
            Person = person;
            Range = range;
            PersonPresences = presences.ToList();
            PersonHolidays = holidays.ToList();
            var shiftsByDay = shifts.Where(s => s.mindatetimefrom != null).ToLookup(s => (int)(s.mindatetimefrom.Value - range.From).TotalDays);
            PersonDays = Enumerable.Range(0, (int)Math.Ceiling((range.To - range.From).TotalDays)).Select(i =>
            {
                var day = new Interval(range.From.AddDays(i), range.From.AddDays(i + 1));
                return new PersonDayVM(
                    new ObservableCollection<PersonDayPassPresence>(PersonPresences.Where(p => p.Interval.IsIntersecting(day))
                        .Select(p => new PersonDayPassPresence(day) { PersonPresence = p, PassPresenceAddedOrChanged = passPresenceChanged })),
                    new ObservableCollection<PersonDayBlockPresence>(PersonHolidays.Where(p => p.Interval.IsIntersecting(day))
                        .Select(p => new PersonDayBlockPresence(day) { PersonPresence = p, PersonId = person.personid, VacationAddedOrChanged = vacationChanged })),
                    person, day)
                {
                    PresenceAddedCallback = presenceAdded,
                    VacationAddedCallback = vacationAdded,
                    Shifts = shiftsByDay[i]
                };
            }).ToList();
        }

        /// <summary>True when some day holds a presence or block absence that can still be authorized.</summary>
        public bool ContainsNonAuthorized() => PersonDays.Any(d => d.Holidays.Any(h => h.IsAuthorizable) || d.Presence.Any(p => p.IsAuthorizable));

        /// <summary>The counted (included) net time over all days, as h:mm.</summary>
        public string TotalTimeRounded
        {
            get
            {
                var total = PersonDays.SelectMany(d => d.Presence).Sum(p => p.NetIncludedLength);
                return $"{(int)total.TotalHours}:{total.Minutes:00}";
            }
        }
    }
}
