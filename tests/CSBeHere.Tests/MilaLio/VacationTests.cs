/*
 * Tests the vacation module's day-part classification and overlap detection without a database.
 * The entities are wired together in memory, and the context's sets are replaced with ListSet
 * arrays. The nested Vacation subclass makes the base class constructible by overriding its rights
 * check and its dialog. One theory edits a first-half absence next to another absence on the same
 * day. One fact creates a new absence for a person and checks which duty it picks and that it
 * clashes with an unsaved absence.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using JalnoTro;
using MilaLio.Const;
using MilaLio.Modules;
using Xunit;

namespace CSBeHere.Tests.MilaLio
{
    public class VacationTests
    {
        // An in-memory set for the sets a test reads without a database.
        internal class ListSet<T> : DbSet<T>, IQueryable<T> where T : class
        {
            readonly IQueryable<T> q;
            public ListSet(params T[] items) { q = items.AsQueryable(); }
            Expression IQueryable.Expression => q.Expression;
            Type IQueryable.ElementType => q.ElementType;
            IQueryProvider IQueryable.Provider => q.Provider;
            IEnumerator<T> IEnumerable<T>.GetEnumerator() => q.GetEnumerator();
        }

        /// <summary>
        /// The two constructors mirror the base's paths for editing an existing vacation and for
        /// creating one from a person and a day. Both overrides simply return true.
        /// </summary>
        class Vacation : VacationBase
        {
            public Vacation(vacation v, CsbehereDbContext ctx) : base(v, ctx) { }
            public Vacation(CsbehereDbContext ctx, person p, DateTime day) : base(ctx, p, day) { }
            protected override bool EnsureRightsOK() => true;
            protected override bool ShowDialog() => true;
        }

        /// <summary>
        /// Every absence in these tests has this day as both datefrom and dateto, so each covers a
        /// single day.
        /// </summary>
        static readonly DateTime Day = new DateTime(2024, 3, 4);

        // Editing a first-half vacation: the other half of the day may coexist, the same half or
        // a whole day clashes.
        [Theory]
        [InlineData(0.5, 1.0, false)]
        [InlineData(0.0, 0.5, true)]
        [InlineData(0.0, 1.0, true)]
        public void HalfDayOverlapsOnlySameHalfOrWholeDay(double otherFrom, double otherTo, bool overlaps)
        {
            var duty = new personduty { persondutyid = 1, person = new person { personid = 1 } };
            duty.person.personduties.Add(duty);
            // Times 0 to 0.5 make this the first half of the day, which the test confirms through
            // IsHalfDay and Fraction.
            var edited = new vacation { vacationid = 1, datefrom = Day, dateto = Day, timefrom = 0m, timeto = 0.5m, personduty = duty };
            duty.vacations.Add(edited);
            // The other absence comes from the theory data: 0.5 to 1.0 is the second half, 0 to
            // 0.5 is the same half, and 0 to 1 is the whole day.
            duty.vacations.Add(new vacation { vacationid = 2, datefrom = Day, dateto = Day, timefrom = (decimal)otherFrom, timeto = (decimal)otherTo });
            // The context sees no activities and only this one duty.
            var ctx = new CsbehereDbContext { activities = new ListSet<activity>(), personduties = new ListSet<personduty>(duty) };

            // This uses the edit constructor, so the absence under test is the one with vacationid
            // 1. The absence with id 2 is the only other one on the duty.
            var v = new Vacation(edited, ctx);

            Assert.True(v.IsHalfDay);
            Assert.Equal(DayPart.FirstHalf, v.Fraction);
            Assert.Equal(overlaps, v.IsOverlapping);
        }

        // A new absence on a day that already has an absence added but not yet saved (both id 0)
        // clashes with it.
        [Fact]
        public void NewVacationOverlapsUnsavedVacation()
        {
            var person = new person { personid = 1 };
            // The duty starts a year before the day, so it is in force on that day. The test
            // expects the new-absence path to pick exactly this duty.
            var duty = new personduty { persondutyid = 1, personid = 1, person = person, fromdate = Day.AddYears(-1) };
            person.personduties.Add(duty);
            // This is a whole-day absence (0 to 1) with no vacationid set.
            duty.vacations.Add(new vacation { datefrom = Day, dateto = Day, timefrom = 0m, timeto = 1m, personduty = duty });
            var ctx = new CsbehereDbContext { activities = new ListSet<activity>(), personduties = new ListSet<personduty>(duty) };

            // The new-absence constructor takes a person and a day instead of a vacation.
            var v = new Vacation(ctx, person, Day);

            Assert.Same(duty, v.PersonDuty);
            Assert.True(v.IsOverlapping);
        }
    }
}
