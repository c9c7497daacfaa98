/*
 * Holds a legacy rights check for editing another person's vacation, plus the small types that
 * presence code passes around. The first is an interval that carries an activity. Next are two
 * authentication rows, one raw with ids and one with the activity resolved. Last is an item paired
 * with a list of intervals. The rights check grants access when no person is logged in. Otherwise
 * it looks for one relation letting the logged person create absence requests for this person.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalnoTro;
using System.Data.Entity;
using Lantavex.Base;
using System.Linq.Expressions;
using MilaLio.Data;

namespace MilaLio.Utils
{
    public static class ModelExtensions
    {
        [Obsolete("use csbeheredbcontext.CanPersonChangeBlockPresenceOfOtherPerson or person.VacationCanBeEditedBy or person.VacationCanBeEditedBy_Expression")]
        public static bool HaveRightForVacationChanges(this person person, CsbehereDbContext dbctx, int? loggedPersonId)
        {
            // A null id returns true. SingleOrDefault throws if two matching relation rows exist,
            // so duplicates are not tolerated.
            if (loggedPersonId != null)
                return dbctx.relatedpersons.SingleOrDefault(rp => rp.masterpersonid == loggedPersonId && rp.relatedpersonid == person.personid && rp.relationtype == RelationType.CanCreateAbsenceRequestsForOthers) != null;
            return true;
        }
    }

    public class simplefromtoactivity : IInterval
    {
        public DateTime From { get; }
        public DateTime To { get; }
        public activity Activity { get; }

        internal simplefromtoactivity(DateTime afrom, DateTime ato, activity aactivity)
        {
            this.From = afrom;
            this.To = ato;
            this.Activity = aactivity;
        }

        /// <summary>
        /// The length is clamped, so a reversed span (From 10:00, To 09:00) gives zero rather than
        /// a negative length.
        /// </summary>
        public TimeSpan Length { get { return (To > From) ? (To - From) : TimeSpan.Zero; } }


        /// <summary>
        /// Both interval operations delegate to Interval's overloads, passing this object's From
        /// and To.
        /// </summary>
        public Interval Intersect(Interval i)
        {
            return i.Intersect(this.From, this.To);
        }

        public bool IsIntersecting(Interval i)
        {
            return i.IsIntersecting(this.From, this.To);
        }
    }

    public class authforpresence_raw
    {
        public int authenticationid { get; set; }
        public int personid { get; set; }
        public DateTime requesttime { get; set; }
        public int? toareaid { get; set; }
        public int? persondutyid { get; set; }
        public int? activityid { get; set; }
        public string note { get; set; }
        public worktimechange createdwtc { get; set; }
        public AuthType authtype { get; set; }
        public int? authentdeviceid { get; set; }

        //From query:
        public presenceauthorization _presauth { get; set; }
    }

    public class authforpresence
    {
        public int authenticationid { get; set; }
        public int personid { get; set; }
        public DateTime requesttime { get; set; }
        public int? toareaid { get; set; }
        public int? persondutyid { get; set; }
        public activity activity { get; set; }
        public string note { get; set; }
        public worktimechange createdwtc { get; set; }
        public AuthType authtype { get; set; }
        public int? authentdeviceid { get; set; }

        /// <summary>
        /// Yields at most one item: the created worktime change when it exists and has no presence
        /// authorization, otherwise nothing.
        /// </summary>
        public IEnumerable<worktimechange> WorktimeChangesWithoutAuthorization()
        {
            if (this.createdwtc != null)
                if (this.createdwtc.presauth == null)
                    yield return this.createdwtc;
        }

        /// <summary>
        /// The complement of the method above: it yields the authorizer only when the created
        /// change is authorized. The yielded value itself may still be null.
        /// </summary>
        public IEnumerable<int?> authorizedby()
        {
            if (this.createdwtc != null)
                if (this.createdwtc.presauth != null)
                    yield return this.createdwtc.presauth.authorizedby;
        }
    }

    public class ItemAndIntervals<T>
    {
        public T Item { get; }
        public List<Interval> Intervals { get; }

        public ItemAndIntervals(T aitem, List<Interval> aIntervals)
        {
            this.Item = aitem;
            this.Intervals = aIntervals;
        }
    }
}
