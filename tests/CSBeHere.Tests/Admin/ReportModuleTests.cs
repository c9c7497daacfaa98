/*
 * Tests the wage-basis and work-statement reports on one month held in a PresenceComputer. The
 * PresenceComputer is made without its constructor, and its public fields are set by reflection.
 * Month builds the duties, presences, block leave and shifts; Month(false) leaves out person 2, so
 * the per-activity sums cover person 1 alone. Each report call gets a freshly built computer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Csbehere.Modules.PodkladyKeMzdam;
using Csbehere.Modules.VykazPrace;
using Csbehere.Properties;
using Csbehere.Utils;
using JalnoTro;
using MilaLio;
using MilaLio.Utils;
using Xunit;

namespace CSBeHere.Tests.Admin
{
    public class ReportModuleTests
    {
        /// <summary>
        /// Every day and time below is an offset from this first day of the month.
        /// </summary>
        static readonly DateTime March = new DateTime(2026, 3, 1);
        static readonly activity Work = new activity { activityid = 1, name = "Práce", presencemode = PresenceMode.Working };
        static readonly activity Trip = new activity { activityid = 2, name = "Služební cesta", presencemode = PresenceMode.Outside };
        static readonly activity Leave = new activity { activityid = 3, name = "Dovolená", presencemode = PresenceMode.NotWorkingIncludedAlwaysReportingDaysStdRounding };
        static readonly activity Doctor = new activity { activityid = 4, name = "Lékař", presencemode = PresenceMode.NotWorkingIncludedOnlyUsedReportingNoDaysStdRounding };

        /// <summary>
        /// A presence on the given day of a duty, from one hour to another, with rounded times
        /// equal to the raw ones, no authentications and no pauses. For example, Pres(10, 5, 8, 15,
        /// Trip) is 08:00–15:00 on day 5, 7 h.
        /// </summary>
        static Tuple<roundedpresence, List<simplefromtoactivity>> Pres(int duty, int day, double from, double to, activity act)
        {
            DateTime f = March.AddDays(day - 1).AddHours(from), t = March.AddDays(day - 1).AddHours(to);
            return Tuple.Create(new roundedpresence { persondutyid = duty, activity = act, from = f, to = t, roundedfrom = f, roundedto = t, allauthentications = new authforpresence[0] }, new List<simplefromtoactivity>());
        }

        /// <summary>
        /// An 8 h shift starting at 08:00 on the given day.
        /// </summary>
        static computepersonshifts_Result Shift(int person, int duty, int day) =>
            new computepersonshifts_Result { personid = person, persondutyid = duty, hours = 8, mindatetimefrom = March.AddDays(day - 1).AddHours(8) };

        // March as the modules compute it, made in memory. Jana: a Days duty of 8 h a day with meal tickets after
        // 6 h out, five shifts, work on the 2nd-4th, 7 h on a business trip on the 5th, leave on the 6th.
        // Petr: an Hours duty with two shifts and 9 h, 9.25 h and 1 h at the doctor's, and a duty that reports nothing.
        static PresenceComputer Month(bool withPetr)
        {
            var jana = new person { personid = 1, firstname = "Jana", lastname = "Nováková" };
            // A duty reported in days, with 8 h to a day and a meal ticket after 6 h.
            jana.personduties.Add(new personduty { persondutyid = 10, fromdate = March, reportingtype = ReportingType.Days, dayhours = 8, mealticketafterhours = 6 });
            var petr = new person { personid = 2, firstname = "Petr", lastname = "Svoboda" };
            petr.personduties.Add(new personduty { persondutyid = 20, fromdate = March, reportingtype = ReportingType.Hours });
            petr.personduties.Add(new personduty { persondutyid = 21, fromdate = March, reportingtype = ReportingType.None });
            var presences = new Dictionary<person, List<Tuple<roundedpresence, List<simplefromtoactivity>>>>
            {
                { jana, new List<Tuple<roundedpresence, List<simplefromtoactivity>>> { Pres(10, 2, 8, 16, Work), Pres(10, 3, 8, 16, Work), Pres(10, 4, 8, 16, Work), Pres(10, 5, 8, 15, Trip) } },
            };
            // Shifts on days 2–6; day 6 is covered by the leave rather than by a presence.
            var shifts = Enumerable.Range(2, 5).Select(d => Shift(1, 10, d)).ToList();
            if (withPetr)
            {
                // Duty 20 has 9 h on day 9, 9.25 h on day 10 and 1 h at the doctor's on day 11.
                // Duty 21, which reports nothing, has 4 h on day 12.
                presences.Add(petr, new List<Tuple<roundedpresence, List<simplefromtoactivity>>> { Pres(20, 9, 7, 16, Work), Pres(20, 10, 7, 16.25, Work), Pres(20, 11, 8, 9, Doctor), Pres(21, 12, 8, 12, Work) });
                shifts.AddRange(new[] { Shift(2, 20, 9), Shift(2, 20, 10) });
            }

            // No constructor runs, so the report sees only the fields set below.
            var pc = (PresenceComputer)FormatterServices.GetUninitializedObject(typeof(PresenceComputer));
            // Type.GetField with a name alone finds public fields only.
            void Set(string field, object value) => typeof(PresenceComputer).GetField(field).SetValue(pc, value);
            Set("startdate", March);
            // The end is exclusive: the first day of the next month.
            Set("enddateplus1", March.AddMonths(1));
            Set("persons", presences.Keys.ToDictionary(p => p.personid));
            Set("presencesandpauses", presences);
            // The leave is a block presence of one day, day 6 from 08:00 to 16:00, for duty 10 of
            // person 1.
            Set("blockpresences", new List<blockpresence_etc> { new blockpresence_etc { act = Leave, bp = new computeblockpresence_Result { personid = 1, persondutyid = 10, activityid = 3, date = March.AddDays(5), daycount = 1, datetimefrom = March.AddDays(5).AddHours(8), datetimeto = March.AddDays(5).AddHours(16) } } });
            // Shifts grouped by person id.
            Set("personshifts", shifts.ToLookup(s => s.personid));
            return pc;
        }

        [Fact]
        public void WageLinesDescribeADaysAndAnHoursDutyAndADutyReportingNothingHasNone()
        {
            var items = PodkladyKeMzdamReport.Items(Month(true));

            Assert.Equal(new[] { "Nováková Jana", "Svoboda Petr" }, items.Select(i => i.personname));
            // 24 h of work are 3 days; with the trip and the leave 39 h are 4.5 days against 5 shifts; one meal ticket.
            Assert.Equal(string.Format(Labels.Odpracoval_0_Dni, 3) + ", 1" + Labels.MezeraDniMezera + "Dovolená (6.3.), " + 0.5 + Labels.MezeraDniMezera + "Služební cesta, "
                + string.Format(Labels.NeomluvenaAbsence_0_Dni, 0.5) + ", " + Labels.Stravenky + " 1", items[0].activityname);
            // 19.25 h against 16 h of shifts: 3 h overtime are taken from the 18 h worked.
            Assert.Equal(string.Format(Labels.Odpracoval_0_Hodin, 15) + ", 1 " + Labels.Hodin_LC + " Lékař, 3 " + Labels.HodinPrescas_LC, items[1].activityname);
        }

        [Fact]
        public void WorkStatementHasARowPerPresenceWithDaysFromTheDayHoursAndTheCumulativeOneSumsThemPerActivity()
        {
            // One row per presence and one for the block leave, for both people.
            var rows = VykazPraceReport.Rows(Month(true));

            // Day 12 appears although its duty 21 reports nothing.
            Assert.Equal(new[] { 2, 3, 4, 5, 6, 9, 10, 11, 12 }, rows.Select(r => r.date.Day));
            Assert.Equal(new[] { 8, 8, 8, 7, 8, 9, 9.25, 1, 4 }, rows.Select(r => r.length.Value.TotalHours));
            // Jana's duty has 8 h a day, Petr's none.
            Assert.Equal(new decimal?[] { 1, 1, 1, 0.875m, 1, null, null, null, null }, rows.Select(r => r.days));
            // Only the 7 h trip, past the 6 h limit, earns a meal ticket.
            Assert.Equal(new[] { 0, 0, 0, 1, 0, 0, 0, 0, 0 }, rows.Select(r => r.mealtickets));
            // The leave row is described by its day.
            Assert.Equal("6.3.", rows[4].descr);
            Assert.Same(Leave, rows[4].activity);

            var sums = VykazPraceReport.SumPerActivity(Month(false));
            Assert.Equal(new[] { Leave, Work, Trip }, sums.Select(s => s.activity));
            // 8 h of leave, 24 h of work (3 × 8) and the 7 h trip.
            Assert.Equal(new[] { 8.0, 24, 7 }, sums.Select(s => s.length.Value.TotalHours));
            // 0.875 is the trip's 7 h over 8.
            Assert.Equal(new decimal?[] { 1, 3, 0.875m }, sums.Select(s => s.days));
            Assert.Equal(new[] { 0, 0, 1 }, sums.Select(s => s.mealtickets));
        }
    }
}
