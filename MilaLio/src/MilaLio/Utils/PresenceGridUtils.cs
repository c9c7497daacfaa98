/*
 * Turns a PresenceComputer's results into per-person values for a presence grid.
 * FindHolidayPresence maps each person's block presences into closed PersonPresence entries. The
 * two balance methods both build combined presence through PresenceUtils. They group each person's
 * presence and shifts by whole-day offset from pc.startdate, then subtract planned shift hours
 * from presence length day by day. ComputeBalances accumulates these differences across days and
 * formats them as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalnoTro;
using Lantavex.Base;
using Csbehere.Utils;
using MilaLio.Data;

namespace MilaLio.Utils
{
    /// <summary>
    /// Use with computedpresence
    /// </summary>
    public static class PresenceGridUtils
    {
        public static List<PersonAndPersence> FindHolidayPresence(PresenceComputer pc)
        {
            return pc.blockpresenceslook
                .Select(entry => new PersonAndPersence()
                {
                    Person = entry.Key,
                    Presence = entry
                    .Select(i =>
                    {
                        PersonPresence ppres = new PersonPresence(i.vac) { Activity = i.act };
                        // The .Value calls throw if a block presence lacks either bound. Interval
                        // and RoundedInterval get the same unrounded times.
                        ppres.Interval = new Interval(i.bp.datetimefrom.Value, i.bp.datetimeto.Value);
                        ppres.RoundedInterval = new Interval(i.bp.datetimefrom.Value, i.bp.datetimeto.Value);
                        ppres.IsOpen = false;
                        ppres.Vacation = i.vac;
                        return ppres;
                    }).ToList(),
                }).ToList();
        }

        public static Dictionary<int, List<TimeSpan>> ComputeDayBalances(PresenceComputer pc)
        {
            var combpres = PresenceUtils.computecombinedpresence(pc);
            return pc.personids.Select(p =>
            {
                // A presence with no start falls on day 0. Otherwise, with a midnight startdate on
                // the 1st, a start on the 3rd at 14:00 gives index 2.
                ILookup<int, onepresence> presences = combpres.Where(e => e.personid == p).SelectMany(e => e.presence).ToLookup(e => (int)(e.from ?? pc.startdate).Date.Subtract(pc.startdate).TotalDays);
                // The shift index is truncated toward zero from the raw difference, not from the
                // date. A 22:00 shift on the third day still lands on index 2.
                ILookup<int, computepersonshifts_Result> shifts = pc.personshifts[p].ToLookup(s => ((int)(s.mindatetimefrom.Value - pc.startdate).TotalDays));
                List<TimeSpan> daybalances = new List<TimeSpan>();
                for (int i = 0; i < pc.daycount; i++)
                {
                    // A day missing from a lookup yields an empty group, so it adds zero. For
                    // example, 7h30 of presence against an 8-hour shift gives -30 minutes.
                    TimeSpan dayBalance = presences[i].Sum(o => o.getlength(pc.startdate)) - TimeSpan.FromHours((double)shifts[i].Sum(r => r.hours));
                    daybalances.Add(dayBalance);
                }
                // ToDictionary throws if pc.personids contains the same id twice, as does bals.Add
                // below.
                return (id: p, daybalances: daybalances);
            }).ToDictionary(i => i.id, i => i.daybalances);
        }


        /// <summary>
        /// It takes pc.startdate as when days start
        /// to say on which index to put balance into result array.
        /// Format for balance: "+/-hh:mm"
        /// </summary>
        /// <param name="pc">Computed presence</param>
        /// <returns>Dictionary person id to list of balances.</returns>
        public static Dictionary<int, List<string>> ComputeBalances(PresenceComputer pc)
        {
            Dictionary<int, List<string>> bals = new Dictionary<int, List<string>>();
            var combpres = PresenceUtils.computecombinedpresence(pc);
            foreach (int p in pc.personids)
            {
                var presences = combpres.Where(cp => cp.personid == p).SelectMany(cp => cp.presence).ToLookup(f => (int)(f.from ?? pc.startdate).Date.Subtract(pc.startdate).TotalDays);
                //shifts.
                var shifts = pc.personshifts[p].ToLookup(s => (int)(s.mindatetimefrom.Value - pc.startdate).TotalDays);
                List<string> balances = new List<string>();
                bals.Add(p, balances);
                TimeSpan prevTrueBal = TimeSpan.Zero;
                TimeSpan prevLastBal = TimeSpan.Zero;
                // The minutes use Math.Abs because TimeSpan.Minutes is negative for negative
                // spans. The sign comes from Ticks, so -30 minutes prints as "-0:30".
                string FormatBalance(TimeSpan bal) => $"{(bal.Ticks >= 0 ? "+" : "-")}{(int)Math.Abs(bal.TotalHours)}:{Math.Abs(bal.Minutes):00}";

                for (int i = 0; i < pc.daycount; i++)
                {
                    // The chained assignment carries the running total forward. This true balance
                    // counts only presence whose activity's presence mode is to be included.
                    TimeSpan trueBal = prevTrueBal = prevTrueBal + presences[i].Where(ar => ar.activity.presencemode.ToBeIncluded()).Sum(o => o.getlength(pc.startdate)) - TimeSpan.FromHours((double)shifts[i].Sum(r => r.hours));
                    // This second running total counts all presence, whatever its presence mode.
                    TimeSpan lastBal = prevLastBal = prevLastBal + presences[i].Sum(o => o.getlength(pc.startdate)) - TimeSpan.FromHours((double)shifts[i].Sum(r => r.hours));
                    string display = FormatBalance(trueBal);
                    // The second figure appears only when the totals differ, for example "+1:00 /
                    // +2:30".
                    if (lastBal != trueBal) display += " / " + FormatBalance(lastBal);
                    balances.Add(display);
                }
            }
            return bals;
        }
    }
}
