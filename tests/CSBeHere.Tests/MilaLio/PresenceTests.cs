/*
 * Exercises the presence computations: turning passages into presences, joining and rounding them,
 * meal tickets, order checks, and per-day balances. Passages are built for one person on one day.
 * Balances come from a PresenceComputer whose constructor is skipped and whose fields are set by
 * reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Csbehere.Utils;
using JalnoTro;
using MilaLio;
using MilaLio.Utils;
using Xunit;

namespace CSBeHere.Tests.MilaLio
{
    public class PresenceTests
    {
        static readonly DateTime Day = new DateTime(2024, 3, 4);
        static readonly activity Work = new activity { activityid = 1, presencemode = PresenceMode.Working };
        static readonly activity Leave = new activity { activityid = 2, presencemode = PresenceMode.NotWorkingExcludedNoReportingStdRounding };

        /// <summary>
        /// Only Work passages get a target area (1); others get none.
        /// </summary>
        static authforpresence Pass(int id, double hour, activity act, AuthType type = AuthType.HW) =>
            new authforpresence { authenticationid = id, personid = 1, requesttime = Day.AddHours(hour), activity = act, toareaid = act == Work ? 1 : (int?)null, authtype = type };

        // Arrival 7:52 and departure 16:44, 15-minute rounding: arrival rounds up, departure down,
        // unless the departure was written by configuration.
        [Theory]
        [InlineData(AuthType.HW, 16.5)]
        [InlineData(AuthType.CONFIG, 16 + 44 / 60.0)]
        public void DayOfPassagesGivesOpenAndPairedPresencesRounded(AuthType leaveType, double roundedToHour)
        {
            var wtr = new worktimerounding { roundingunit_enter = RoundingUnit.m15, roundingunit_leave = RoundingUnit.m15 };
            // With 15-minute units, 7:52 rounds up to 8:00 and an HW departure at 16:44 down to
            // 16:30; a CONFIG departure stays 16:44.
            var rounded = new[] { Pass(1, 7 + 52 / 60.0, Work), Pass(2, 16 + 44 / 60.0, Leave, leaveType) }
                .presencefromauthentications().concatenateworkandnonworkblocks().roundpresence(wtr).ToList();

            // Three presences: an open one before the arrival, the paired one, and an open one
            // after the departure.
            Assert.Equal(3, rounded.Count);
            Assert.Null(rounded[0].from);
            Assert.Null(rounded[2].to);
            Assert.Equal(Day.AddHours(8), rounded[1].roundedfrom);
            Assert.Equal(Day.AddHours(roundedToHour), rounded[1].roundedto);
            // The unrounded arrival time is kept next to the rounded one.
            Assert.Equal(Day.AddHours(7 + 52 / 60.0), rounded[1].from);
        }

        // A duty with a meal-ticket threshold of 0 h gives no tickets for a day out, and the
        // computation ends.
        [Fact]
        public void ZeroMealTicketThresholdGivesNoTickets()
        {
            var trip = new activity { activityid = 5, presencemode = PresenceMode.Outside };
            var presence = new[] { new onepresence { from = Day.AddHours(8), to = Day.AddHours(15), activity = trip } };

            // Wait returns false after 10 seconds, so a computation that never ends fails the test
            // instead of hanging it.
            Assert.True(Task.Run(() => presence.fillmealtickes(0m)).Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(0, presence[0].mealtickets);
        }

        [Fact]
        public void PassagesOutOfOrderAreRejected()
        {
            var auths = new[] { Pass(1, 9, Work), Pass(2, 8, Leave) };
            // ToList forces the lazy enumeration, which is where the exception appears.
            Assert.Throws<ArgumentException>(() => auths.presencefromauthentications().ToList());
        }

        // Day 1: 8:00-16:30 work and 16:30-17:00 registered (reported, not counted); day 2: a 7-hour
        // block presence; 8-hour shifts. The second figure counts the registered half hour too.
        [Fact]
        public void BalanceAddsIncludedPresenceAndBlocksMinusShifts()
        {
            var person = new person { personid = 1 };
            var registered = new activity { activityid = 3, presencemode = PresenceMode.NotWorkingRegisteredOnlyUsedReportingDaysStdRounding };
            var vacationAct = new activity { activityid = 4, presencemode = PresenceMode.NotWorkingIncludedAlwaysReportingDaysStdRounding };
            Tuple<roundedpresence, List<simplefromtoactivity>> Pres(double from, double to, activity act) =>
                Tuple.Create(new roundedpresence { personid = 1, activity = act, from = Day.AddHours(from), to = Day.AddHours(to), roundedfrom = Day.AddHours(from), roundedto = Day.AddHours(to), allauthentications = new authforpresence[0] }, new List<simplefromtoactivity>());

            // The constructor does not run, so only the fields set below hold values; GetField
            // without flags finds public instance fields only.
            var pc = (PresenceComputer)FormatterServices.GetUninitializedObject(typeof(PresenceComputer));
            void Set(string field, object value) => typeof(PresenceComputer).GetField(field).SetValue(pc, value);
            Set("startdate", Day);
            // The range covers Day and the day after.
            Set("enddateplus1", Day.AddDays(2));
            Set("personids", new[] { 1 });
            Set("presencesandpauses", new Dictionary<person, List<Tuple<roundedpresence, List<simplefromtoactivity>>>> { { person, new List<Tuple<roundedpresence, List<simplefromtoactivity>>> { Pres(8, 16.5, Work), Pres(16.5, 17, registered) } } });
            Set("blockpresences", new List<blockpresence_etc> { new blockpresence_etc { act = vacationAct, bp = new computeblockpresence_Result { personid = 1, persondutyid = 5, activityid = 4, date = Day.AddDays(1), daycount = 1, datetimefrom = Day.AddDays(1).AddHours(8), datetimeto = Day.AddDays(1).AddHours(15) } } });
            // One 8-hour shift per day, grouped by person.
            Set("personshifts", Enumerable.Range(0, 2).Select(d => new computepersonshifts_Result { personid = 1, hours = 8, mindatetimefrom = Day.AddDays(d).AddHours(8) }).ToLookup(s => s.personid));

            // Day 1: 8:30 worked minus 8 = +0:30, or +1:00 with the registered half hour. Day 2: 7
            // − 8 = −1:00, giving running totals −0:30 and +0:00.
            Assert.Equal(new[] { "+0:30 / +1:00", "-0:30 / +0:00" }, PresenceGridUtils.ComputeBalances(pc)[1]);
        }
    }
}
