/*
 * Checks how PresenceVisualizer turns presences into SVG bar values for each day. Presence builds
 * a presence for person 7 with the Work activity and no pauses, from a raw and a rounded interval,
 * and Of wraps presences in a list for that one person. The asserts show that bar positions and
 * widths are percentages of a 24-hour day, formatted as strings with up to three decimals.
 */
extern alias web;
using System;
using System.Collections.Generic;
using System.Linq;
using Csbehere.Utils;
using JalnoTro;
using MilaLio.Data;
using MilaLio.Utils;
using web::PelriDor.Extensions;
using Xunit;

namespace CSBeHere.Tests.Web
{
    public class PresenceVisualizerTests
    {
        /// <summary>
        /// The colour is stored as an int; unchecked lets a hex literal above int.MaxValue convert
        /// without a compile error.
        /// </summary>
        static readonly activity Work = new activity { activityid = 1, name = "Práce", color = unchecked((int)0xFF2080C0) };

        static PersonPresence Presence(DateTime from, DateTime to, DateTime roundedFrom, DateTime roundedTo) =>
            new PersonPresence(null, null)
            {
                Activity = Work,
                Interval = new Interval(from, to),
                RoundedInterval = new Interval(roundedFrom, roundedTo),
                Presence = new roundedpresence { personid = 7 },
                Pauses = Enumerable.Empty<simplefromtoactivity>(),
            };

        static List<PersonAndPersence> Of(params PersonPresence[] p) =>
            new List<PersonAndPersence> { new PersonAndPersence { Person = new person { personid = 7 }, Presence = p.ToList() } };

        [Fact]
        public void BarsArePercentagesOfTheDay()
        {
            var day = new DateTime(2024, 3, 5);
            // The raw interval runs from 5.9 to 9.1 hours and the rounded one from 6 to 9 hours;
            // the bar uses the rounded interval.
            var p = Presence(day.AddHours(5.9), day.AddHours(9.1), day.AddHours(6), day.AddHours(9));

            var vis = new PresenceVisualizer(Of(p), null, null, day, day, day, day.AddDays(1), 7, false);

            var bar = Assert.Single(Assert.Single(vis.Days).Presences);
            // From is 6/24 = 25 %, To is the width 3/24 = 12.5 %, and Middle is the centre 7.5/24
            // = 31.25 %; Duration is 3 hours.
            Assert.Equal("25", bar.Rounded.SvgFrom);
            Assert.Equal("12.5", bar.Rounded.SvgTo);
            Assert.Equal("31.25", bar.Rounded.SvgMiddle);
            Assert.Equal("1", bar.Rounded.SvgOpacity);
            Assert.Equal(3, bar.Duration, 6);
            Assert.NotNull(bar.Base64Identifier);
            Assert.Same(Work, Assert.Single(vis.ShowedActivities));
        }

        [Fact]
        public void PresenceOverMidnightIsSplitBetweenTheDays()
        {
            var day = new DateTime(2024, 3, 5);
            // Runs from 22:00 to 02:00 the next day.
            var p = Presence(day.AddHours(22), day.AddHours(26), day.AddHours(22), day.AddHours(26));
            var balances = new Dictionary<int, List<string>> { { 7, new List<string> { "+1:00", "-0:30" } } };

            var vis = new PresenceVisualizer(Of(p), null, balances, day, day.AddDays(1), day, day.AddDays(2), 7, false);

            // The first day gets 22/24 = 91.667 with a width of 2/24 = 8.333; the second day
            // starts at 0 and holds the other two hours.
            Assert.Equal(new[] { "91.667", "0" }, vis.Days.Select(d => d.Presences.Single().Rounded.SvgFrom));
            Assert.Equal(new[] { "8.333", "8.333" }, vis.Days.Select(d => d.Presences.Single().Rounded.SvgTo));
            // Person 7's balances are given out one per day, in day order.
            Assert.Equal(new[] { "+1:00", "-0:30" }, vis.Days.Select(d => d.Balance));
        }

        [Fact]
        public void BlockPresenceIsDrawnAsAVacation()
        {
            var day = new DateTime(2024, 3, 5);
            var block = new PersonPresence(new vacation { vacationid = 4, createdby = 7 })
            {
                Activity = Work,
                Interval = new Interval(day.AddHours(8), day.AddHours(16)),
                RoundedInterval = new Interval(day.AddHours(8), day.AddHours(16)),
            };

            // The block presence goes in the second argument instead of the first, and its bar
            // must be a vacation with id 4, an 8-hour duration and no pauses.
            var vis = new PresenceVisualizer(null, Of(block), null, day, day, day, day.AddDays(1), 7, false);

            var bar = Assert.Single(Assert.Single(vis.Days).Presences);
            Assert.Equal(PresenceType.Vacation, bar.Type);
            Assert.Equal(4, bar.Vacationid);
            Assert.Equal(8, bar.Duration, 6);
            Assert.Empty(bar.Pauses);
        }
    }
}
