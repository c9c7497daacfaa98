using JalnoTro;
using MilaLio.Data;
using PelriDor.Models.Attendance;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelriDor.Extensions
{
    /// <summary>
    /// Lays presences out as rows of 24-hour timelines: one row per day of one person (today,
    /// month view) or one row per person on one day (day overview).
    /// </summary>
    public class PresenceVisualizer
    {
        /// <summary>One timeline row.</summary>
        public class Day
        {
            public DateTime Date { get; }
            public int PersonId { get; }
            public string Name { get; }
            public string Balance { get; }
            public List<VisualPresence> Presences { get; } = new List<VisualPresence>();

            public Day(DateTime date, int personId, string name, string balance)
            {
                Date = date;
                PersonId = personId;
                Name = name;
                Balance = balance;
            }
        }

        public List<activity> ShowedActivities { get; } = new List<activity>();
        public List<Day> Days { get; } = new List<Day>();

        /// <summary>
        /// Rows for each day from <paramref name="visFrom"/> to <paramref name="visTo"/> of one person.
        /// <paramref name="from"/>-<paramref name="to"/> is the window the presences were computed for;
        /// the presence identifiers refer to it. Balances are indexed by day from <paramref name="from"/>.
        /// </summary>
        public PresenceVisualizer(List<PersonAndPersence> presence, List<PersonAndPersence> holidays, Dictionary<int, List<string>> balances,
            DateTime visFrom, DateTime visTo, DateTime from, DateTime to, int personId, bool skipEmptyDays)
        {
            var own = presence?.FirstOrDefault(p => p.Person?.personid == personId)?.Presence ?? new List<PersonPresence>();
            var ownHolidays = holidays?.Where(p => p.Person?.personid == personId).SelectMany(p => p.Presence).ToList() ?? new List<PersonPresence>();
            List<string> personBalances = null;
            balances?.TryGetValue(personId, out personBalances);

            for (var date = visFrom.Date; date <= visTo.Date; date = date.AddDays(1))
            {
                int dayIndex = (int)(date - from.Date).TotalDays;
                string balance = personBalances != null && dayIndex >= 0 && dayIndex < personBalances.Count ? personBalances[dayIndex] : null;
                var day = new Day(date, personId, date.ToString("d"), balance);
                AddPresences(day, own, ownHolidays, from, to);
                if (!skipEmptyDays || day.Presences.Any())
                    Days.Add(day);
            }
        }

        /// <summary>
        /// One row on <paramref name="day"/> for each of <paramref name="persons"/>, ordered by name.
        /// </summary>
        public PresenceVisualizer(DateTime day, IQueryable<personstate> persons, List<PersonAndPersence> presences, List<PersonAndPersence> holidays)
        {
            var from = day.Date;
            var to = from.AddDays(1);
            foreach (var person in persons.OrderBy(p => p.lastname).ThenBy(p => p.firstname).ToList())
            {
                var own = presences?.FirstOrDefault(p => p.Person?.personid == person.personid)?.Presence ?? new List<PersonPresence>();
                var ownHolidays = holidays?.Where(p => p.Person?.personid == person.personid).SelectMany(p => p.Presence).ToList() ?? new List<PersonPresence>();
                var row = new Day(from, person.personid, person.lastname + " " + person.firstname, null);
                AddPresences(row, own, ownHolidays, from, to);
                Days.Add(row);
            }
        }

        /// <summary>
        /// Adds the parts of the presences that fall on the row's day, each clipped to that day.
        /// </summary>
        private void AddPresences(Day day, List<PersonPresence> presences, List<PersonPresence> holidays, DateTime from, DateTime to)
        {
            var dayStart = day.Date;
            var dayEnd = dayStart.AddDays(1);
            for (int i = 0; i < presences.Count; i++)
            {
                var p = presences[i];
                // Gaps between presences (no activity, no area) are not drawn.
                if (p.Activity == null && p.Area == null)
                    continue;
                if (!p.Interval.IsIntersecting(dayStart, dayEnd) && !p.RoundedInterval.IsIntersecting(dayStart, dayEnd))
                    continue;
                day.Presences.Add(Visual(p, dayStart, dayEnd, PresenceIdentifier.ToBase64Identifier(p, i, from, to)));
                ShowedActivities.Add(p.Activity);
            }
            foreach (var h in holidays.Where(h => h.Interval.IsIntersecting(dayStart, dayEnd)))
            {
                day.Presences.Add(Visual(h, dayStart, dayEnd, null));
                ShowedActivities.Add(h.Activity);
            }
        }

        private static VisualPresence Visual(PersonPresence p, DateTime dayStart, DateTime dayEnd, string base64)
        {
            DateTime Clip(DateTime t) => t < dayStart ? dayStart : t > dayEnd ? dayEnd : t;
            return new VisualPresence(p, Clip(p.Interval.From), Clip(p.Interval.To), Clip(p.RoundedInterval.From), Clip(p.RoundedInterval.To), base64);
        }
    }
}
