/*
 * Turns a person's time-ordered authentication records into presence intervals and then into
 * per-duty reporting figures. presencefromauthentications pairs consecutive authentications into
 * presences, xformactivities rewrites their activities against shift instances, holidays or area
 * changes, and concatenateworkandnonworkblocks merges them into alternating work and non-work
 * blocks, which roundpresence consumes to round the edges of each work block. GeneratePauses and
 * flatten insert break intervals into work, while dividebyday and addmissingdays cut and fill data
 * by calendar day. The computecombinedpresence methods group pieces per person and duty, and
 * computepersonstats, computepersonbalance and ComputeTotalSaldo turn those groups into sums, day
 * counts, wages and balances read from the database. Most sequence methods are lazy iterators, so
 * their argument checks and exceptions fire only when the result is enumerated.
 */
using JalnoTro;
using MilaLio.Data;
using Csbehere.Utils;
using Lantavex.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using Z.EntityFramework.Plus;

namespace MilaLio.Utils
{
    /// <summary>
    /// Static extension helpers; the presence objects passed through them are mutated in place by
    /// several methods, so callers see changed activities and end times on their own instances.
    /// </summary>
    public static class PresenceUtils
    {
        /// <summary>
        /// Walks the items in order and returns each one with the break intervals that fall inside
        /// its interval. State carried across items: blockstart marks where the current
        /// uninterrupted stretch began, blockend how far time has been consumed, and pausesfound
        /// how much break has already been taken in the stretch. Example with pauseafter 6h and
        /// pauselength 30min: a first item 08:00–16:00 gets the pause 14:00–14:30, a new stretch
        /// starts at 14:30, and the next candidate at 20:30 lies beyond 16:00, so the item ends
        /// with that one pause.
        /// </summary>
        public static IEnumerable<ItemAndIntervals<T>> GeneratePauses<T>(this IEnumerable<T> intervals, Func<T, MilaLio.Data.Interval> dogenerate, TimeSpan pauseafter, TimeSpan pauselength)
        {
            // The 1900 start makes the gap before the first real interval huge, so it normally
            // counts as a full pause and opens a fresh stretch at that interval's start.
            DateTime blockstart = new DateTime(1900, 1, 1);
            DateTime blockend = new DateTime(1900, 1, 1);
            // Break time already taken in the current stretch, counting both gaps between items
            // and partial pauses cut off at an item's end.
            TimeSpan pausesfound = new TimeSpan();
            foreach (var interval in intervals)
            {
                ItemAndIntervals<T> ret = new ItemAndIntervals<T>(interval, new List<Data.Interval>());
                // A null interval yields the item with an empty pause list and leaves the stretch
                // state untouched, so the next gap is measured from the last non-null interval.
                var dt = dogenerate(interval);
                if (dt != null)
                {
                    var intervalstart = dt.From;
                    var intervalend = dt.To;
                    // Time between the previous interval's end and this start is treated as break
                    // already taken.
                    pausesfound += intervalstart - blockend;
                    blockend = intervalstart;
                    // Once accumulated break reaches the full pause length, the stretch restarts
                    // here and no further pause is owed for the earlier work.
                    if (pausesfound >= pauselength)
                    {
                        blockstart = intervalstart;
                        pausesfound = new TimeSpan();
                    }
                    while (blockend < intervalend)
                    {
                        // The pause is due pauseafter after the stretch start, pushed later by the
                        // break already taken, because that time was not work.
                        var startpause = blockstart + pauseafter + pausesfound;
                        if (startpause >= intervalend)
                        {
                            blockend = intervalend;
                        }
                        else
                        {
                            // Only the still-missing part of the pause is added, so gaps and
                            // partial pauses together add up to exactly pauselength.
                            var endpause = startpause + pauselength - pausesfound;
                            if (endpause < intervalend)
                            {
                                ret.Intervals.Add(new Data.Interval(startpause, endpause));
                                blockstart = endpause;
                                blockend = endpause;
                                pausesfound = new TimeSpan();
                            }
                            else
                            {
                                // The pause is cut at the interval end and the taken part is
                                // remembered. Example: item 08:00–14:10 gets 14:00–14:10
                                // (pausesfound 10min); next item 14:15–18:00 adds the 5min gap, so
                                // startpause is 08:00+6h+15min = 14:15 and endpause
                                // 14:15+30min-15min = 14:30.
                                ret.Intervals.Add(new Data.Interval(startpause, intervalend));
                                blockend = intervalend;
                                pausesfound += intervalend - startpause;
                            }
                        }
                    }
                }
                // Exactly one result per input item, in input order, even when no pause was
                // generated.
                yield return ret;
            }
        }

        /// <summary>
        /// Nullable front end: both values must be set or both null. This method is not an
        /// iterator, so a mismatch throws at call time rather than on enumeration.
        /// </summary>
        public static IEnumerable<ItemAndIntervals<T>> GeneratePauses<T>(this IEnumerable<T> intervals, Func<T, MilaLio.Data.Interval> dogenerate, TimeSpan? pauseafter, TimeSpan? pauselength)
        {
            if (pauseafter != null)
            {
                if (pauselength == null)
                    throw new InvalidOperationException("Pause has no length");
                // Both present: delegate to the TimeSpan overload.
                return intervals.GeneratePauses(dogenerate, pauseafter.Value, pauselength.Value);
            }
            else
            {
                if (pauselength != null)
                    throw new InvalidOperationException("Pause has length");
                // Both absent: every item is returned with an empty pause list.
                return intervals.Select(a => new ItemAndIntervals<T>(a, new List<Data.Interval>()));
            }
        }


        /// <summary>
        /// Splits one item into work pieces and pause pieces in time order; a null from or to means
        /// an open start or end. Example: from 08:00, to 16:00 and one pause 12:00–12:30 give
        /// normconvert2(08:00,12:00), pauseconvert(pause), normconvert2(12:30,16:00).
        /// </summary>
        private static IEnumerable<T> flatten<T, U, P>(U inputobj, DateTime? from, DateTime? to, IEnumerable<P> pauses, Func<U, T> normconvert1, Func<U, DateTime?, DateTime?, T> normconvert2, Func<U,P,T> pauseconvert) where P : IInterval
        {
            // Without pauses the item is passed whole to normconvert1, which may keep fields the
            // split converter does not carry.
            if (!pauses.Any())
            {
                yield return normconvert1(inputobj);
                  yield break;
            }
            var curfrom = from;
            foreach (var f in pauses)
            {
                // Pauses must be ascending, non-overlapping and start no earlier than from;
                // otherwise this throws mid-enumeration, after earlier pieces have already been
                // yielded.
                if (curfrom != null && !(curfrom <= f.From)) throw new InvalidOperationException("!(!curfrom.HasValue || curfrom.Value <= f.From)");
                // A pause starting exactly where work resumes produces no zero-length work piece.
                if (curfrom == null || curfrom < f.From)
                    yield return normconvert2(inputobj, curfrom, f.From); // work which is not before the pause
                yield return pauseconvert(inputobj, f); // pause
                curfrom = f.To;
            }
            // The last pause must end no later than to; a remaining piece is emitted only if some
            // time is left, or the end is open.
            if (to != null && !(curfrom <= to)) throw new InvalidOperationException("!(!to.HasValue || curfrom.Value <= to.Value)");
            if (to == null || curfrom < to)
                yield return normconvert2(inputobj,curfrom, to); // remaining work
        }

        /// <summary>
        /// Applies the private splitter to every (item, from, to, pauses) tuple and concatenates
        /// the results in input order.
        /// </summary>
        public static IEnumerable<T> flatten<T, U, P>(this IEnumerable<Tuple<U, DateTime?, DateTime?, List<P>>> input, Func<U, T> normconvert1, Func<U, DateTime?, DateTime?, T> normconvert2, Func<U,P,T> pauseconvert) where P : IInterval
        {
            return input.SelectMany(
                (fromtoandpauses) => flatten(fromtoandpauses.Item1, fromtoandpauses.Item2, fromtoandpauses.Item3, fromtoandpauses.Item4, normconvert1, normconvert2, pauseconvert),
                (fromtoandpauses, p) => p);
        }

        /// <summary>
        /// Merges two interval sequences ordered by From; OrderBy is stable, so on equal starts
        /// items from a come before items from b.
        /// </summary>
        public static IEnumerable<T> combine<T>(this IEnumerable<T> a, IEnumerable<T> b) where T : IInterval
        {
            return a.Concat(b).OrderBy((f) => f.From);
        }

        /// <summary>
        /// Cuts each element at midnight boundaries. splitter receives null for a bound that stays
        /// the element's own from or to. Example: Mon 22:00 to Wed 03:00 gives (null, Tue 00:00),
        /// (Tue 00:00, Wed 00:00) and (Wed 00:00, null).
        /// </summary>
        public static IEnumerable<U> dividebyday<T, U>(this IEnumerable<T> a, Func<T, bool> dodivide, Func<T, DateTime> getfrom, Func<T, DateTime> getto, Func<T, DateTime?, DateTime?, U> splitter)
        {
            foreach (var elemf in a)
            {
                // Elements not selected by dodivide, or starting and ending on the same date, pass
                // through once with both bounds null.
                if (!dodivide(elemf) || getfrom(elemf).Date == getto(elemf).Date)
                {   // dont divide
                    yield return splitter(elemf, null, null);
                    continue;
                }
                var firstday = new DateTime(getfrom(elemf).Year, getfrom(elemf).Month, getfrom(elemf).Day);
                var nextday = firstday.AddDays(1);
                // First piece keeps the element's own start and ends at the following midnight.
                yield return splitter(elemf, null, nextday);
                while (true)
                {
                    firstday = nextday;
                    nextday = nextday.AddDays(1);
                    // Stops before a full day that would reach or pass the end; an element ending
                    // exactly at midnight therefore still gets a last piece starting at that
                    // midnight, with zero length.
                    if (nextday >= getto(elemf))
                        break;
                    yield return splitter(elemf, firstday, nextday);
                }
                // Last piece starts at the final midnight and keeps the element's own end.
                yield return splitter(elemf, firstday, null);
            }
        }
        // this converts inputs to outputs, adds missing items. Input must be order by getdate ascending.
        public static IEnumerable<O> addmissingdays<T, O>(this IEnumerable<T> a, Func<T,DateTime> getdate, DateTime firstday, DateTime lastday, Func<T,O> transformpresence, Func<DateTime, O> createmissingday)
        {
            // Next calendar day still owed; items are expected at midnight dates between firstday
            // and lastday.
            DateTime daytowrite = firstday;
            foreach (var t in a)
            {
                // Allows several items on the same day (daytowrite is then date+1), but throws
                // when an item's date is earlier than the previous item's date.
                if (daytowrite > getdate(t).AddDays(1))
                    throw new InvalidOperationException("wrongly ordered!" + daytowrite.ToString() + " > " + getdate(t).AddDays(1).ToString());
                while (daytowrite < getdate(t)) {
                    yield return createmissingday(daytowrite);
                    daytowrite = daytowrite.AddDays(1);
                }
                yield return transformpresence(t);
                // Gaps before an item are filled with createmissingday. Example: firstday the 1st,
                // items on the 3rd and 3rd, lastday the 5th give missing 1st, 2nd, item, item,
                // missing 4th, 5th.
                daytowrite = getdate(t).AddDays(1);
            }
            // Fills every day after the last item through lastday inclusive; with empty input
            // every day from firstday to lastday is created.
            while (daytowrite <= lastday)
            {
                yield return createmissingday(daytowrite);
                daytowrite = daytowrite.AddDays(1);
            }
        }

        /// <summary>
        /// Turns n authentications of one person, ordered by requesttime, into n+1 presences: an
        /// open-start one ending at the first authentication, one for each consecutive pair, and an
        /// open-end one after the last. Empty input yields nothing.
        /// </summary>
        public static IEnumerable<presence> presencefromauthentications(this IEnumerable<authforpresence> auths)
        {
            var en = auths.GetEnumerator();
            if (en.MoveNext())
            {
                authforpresence last = en.Current;
                // The leading presence has no area, activity or duty; only nextareaid tells where
                // the first authentication led.
                yield return new presence { startauthentication = null, endauthentication = last, allauthentications = new authforpresence[] { last }, from = null, to = last.requesttime, personid = last.personid, persondutyid = null, activity = null, areaid = null, nextareaid = last.toareaid };
                while (en.MoveNext())
                {
                    authforpresence cur = en.Current;
                    // Checked only while enumerating, so presences before the offending record
                    // have already been yielded.
                    if (cur.personid != last.personid)
                        throw new ArgumentException("Auths do not belong to same person");
                    if (cur.requesttime < last.requesttime)
                        throw new ArgumentException("Auths not properly ordered");
                    // Duty, activity and area come from the earlier authentication of the pair,
                    // since they describe the time after it.
                    yield return new presence { startauthentication = last, endauthentication = cur, allauthentications = new authforpresence[] { last, cur }, from = last.requesttime, to = cur.requesttime, personid = last.personid, persondutyid = last.persondutyid, activity = last.activity, areaid = last.toareaid, nextareaid = cur.toareaid };
                    last = cur;
                }
                // The trailing presence has a null to, meaning still ongoing, and no next area.
                yield return new presence { startauthentication = last, endauthentication = null, allauthentications = new authforpresence[] { last }, from = last.requesttime, to = null, personid = last.personid, persondutyid = last.persondutyid, activity = last.activity, areaid = last.toareaid, nextareaid = null };
            }
        }

        /// <summary>
        /// Applies one activity transformation to a presence and yields the resulting pieces. The
        /// local functions capture and reassign p, so after a split p refers to the remaining
        /// piece, and activity changes are written onto the presence objects themselves.
        /// </summary>
        private static IEnumerable<presence> doonepresenceactivityxform(this presence p, activityxform ax, ILookup<int, computeshiftinstances_Result> specialshifts, List<holiday> holidays)
        {
            // Whole presence inside the window: its activity becomes toactivity and the caller
            // stops checking further windows. Open-ended presences never match.
            bool transformifinside(DateTime start, DateTime end)
            {
                if (p.from != null && p.from.Value >= start && p.to != null && p.to.Value <= end)
                { p.activity = ax.toactivity; return true; }
                else
                    return false;
            }

            // Splits at a window start. The first part Divide returns is yielded with its activity
            // unchanged, and p continues as the second part with toactivity. A split point in the
            // future is only used on a closed presence.
            bool transformafter(DateTime dt, out presence cuttedoff)
            {
                if ((dt < DateTime.Now || p.to != null) && p.IsInInterval(dt))
                {
                    var parts = p.Divide(dt);
                    cuttedoff = parts.Item1;
                    p = parts.Item2;
                    p.activity = ax.toactivity;
                    return true;
                }
                else
                {
                    cuttedoff = null;
                    return false;
                }
            }

            // Splits at a window end. The first part Divide returns gets toactivity and is
            // yielded; p continues as the second part, set back to fromactivity, so later windows
            // can convert it again.
            bool transformbefore(DateTime dt, out presence cuttedoff)
            {
                if ((dt < DateTime.Now || p.to != null) && p.IsInInterval(dt))
                {
                    var parts = p.Divide(dt);
                    cuttedoff = parts.Item1;
                    p = parts.Item2;
                    cuttedoff.activity = ax.toactivity;
                    p.activity = ax.fromactivity;
                    return true;
                }
                else
                {
                    cuttedoff = null;
                    return false;
                }
            }

            // Presences already merged by concatenateworkandnonworkblocks carry
            // innerauthenticationids and are rejected, so transformations have to run before
            // merging.
            if (p.innerauthenticationids != null)
                throw new ArgumentException("activityxform not possible with inner authentications!");
            // The transformation must match the presence's current activity.
            if (p.activity != ax.fromactivity)
                throw new ArgumentException("wrong activity!");
            // Shift windows come from the lookup entry for the transformation's weekscheduleid; a
            // missing key gives an empty sequence, and the presence is then yielded unchanged.
            if (ax.condition == ActivityXFormCondition.PRESENCEINSHIFT)
            {
                // For each window: entirely inside means convert and stop; otherwise split at its
                // start, then at its end, yielding the pieces left behind as it goes.
                foreach (var inst in specialshifts[ax.weekscheduleid.Value])
                {
                    if (transformifinside(inst.mindatetimefrom.Value, inst.maxdatetimeto.Value))
                        break;
                    // check if first part is out
                    if (transformafter(inst.mindatetimefrom.Value, out var firstpart))
                        yield return firstpart;
                    // check if second part is out
                    if (transformbefore(inst.maxdatetimeto.Value, out var secondpart))
                        yield return secondpart;
                }
                // The last remaining piece is always yielded, after any split-off pieces.
                yield return p;
            }
            else if(ax.condition == ActivityXFormCondition.PRESENCEINSERVICE)
            {
                // Same windowing as for shifts, using each holiday's datetimefrom and datetimeto.
                foreach (var holiday in holidays)
                {
                    if (transformifinside(holiday.datetimefrom, holiday.datetimeto))
                        break;
                    // check if first part is out
                    if (transformafter(holiday.datetimefrom, out var firstpart))
                        yield return firstpart;
                    // check if second part is out
                    if (transformbefore(holiday.datetimeto, out var secondpart))
                        yield return secondpart;
                }
                yield return p;
            }
            else if (ax.condition == ActivityXFormCondition.OUTSIDEPLACE)
            {
                // Converts when a next area is known and the presence either has an open start or
                // ends on a different calendar date than it starts.
                if (p.nextareaid.HasValue && (!p.from.HasValue || p.to.Value.Date != p.from.Value.Date))
                    p.activity = ax.toactivity;
                yield return p;
            }
            else
                throw new Exception("unsupported transformation condition!");
        }

        /// <summary>
        /// Recursively applies transformations to every presence. Presences without an activity
        /// pass through.
        /// </summary>
        public static IEnumerable<presence> xformactivities(this IEnumerable<presence> input, IEnumerable<activityxform> xforms, ILookup<int, computeshiftinstances_Result> shifts, List<holiday> holidays)
        {
            foreach (var p in input)
            {
                if (p.activity == null)
                {
                    yield return p;
                }
                else
                {
                    // Picks the matching transformation with the lowest activityxformid, so the
                    // outcome does not depend on the order of xforms.
                    var somexform = xforms.OrderBy(ax => ax.activityxformid).FirstOrDefault((ax) => ax.fromactivityid == p.activity.activityid);
                    if (somexform != null)
                    {
                        // The chosen transformation is removed before the recursive call, so each
                        // one is applied at most once along a chain and recursion depth is bounded
                        // by the number of transformations. A piece set to toactivity can still
                        // match another transformation whose fromactivity is that activity.
                        var someotherxforms = xforms.Where(ax => ax != somexform).ToList();
                        foreach (var newp in p.doonepresenceactivityxform(somexform, shifts, holidays).xformactivities(someotherxforms, shifts, holidays))
                            yield return newp;
                    }
                    else
                    {
                        yield return p;
                    }
                }
            }
        }

        /// <summary>
        /// Rounds up to the next multiple of minutes within the hour and drops seconds. Example:
        /// 08:07:30 with 5 truncates to 08:05:00, which differs, so the result is 08:10; an exact
        /// 08:05:00 stays. With 60 the result is the next full hour. The new DateTime has Kind
        /// Unspecified.
        /// </summary>
        private static DateTime roundtominutes_from(DateTime from, int minutes)
        {
            var rounded = new DateTime(from.Year, from.Month, from.Day, from.Hour, from.Minute/minutes* minutes, 0);
            if (from == rounded)
                return from;
            // Any leftover seconds or ticks also push the result to the next step.
            return rounded.AddMinutes(minutes);
        }

        /// <summary>
        /// Rounds down to a multiple of minutes and drops seconds. Example: 16:58:40 with 15 gives
        /// 16:45.
        /// </summary>
        private static DateTime roundtominutes_to(DateTime to, int minutes)
        {
            return new DateTime(to.Year, to.Month, to.Day, to.Hour, to.Minute / minutes * minutes, 0);
        }

        /// <summary>
        /// Adds extratime_enter, then rounds the arrival up. Example: extratime 5min, 07:52 gives
        /// 07:57, which MINUTES15 turns into 08:00. An unlisted unit throws.
        /// </summary>
        private static DateTime applyrounding_from(DateTime from, worktimerounding wtr)
        {
            var from_extratime = from + wtr.extratime_enter;
            switch(wtr.roundingunit_enter)
            {
                case RoundingUnit.NOROUNDING:
                    return from_extratime;
                case RoundingUnit.MINUTES1:
                    return roundtominutes_from(from_extratime, 1);
                case RoundingUnit.MINUTES5:
                    return roundtominutes_from(from_extratime, 5);
                case RoundingUnit.MINUTES15:
                    return roundtominutes_from(from_extratime, 15);
                case RoundingUnit.MINUTES30:
                    return roundtominutes_from(from_extratime, 30);
                case RoundingUnit.MINUTES60:
                    return roundtominutes_from(from_extratime, 60);
            }
            throw new Exception("Invalid rounding unit!");
        }

        /// <summary>
        /// Subtracts extratime_leave, then rounds the leaving time down, so both adjustments
        /// shorten the work. Example: 16:10 with 5min and MINUTES15 gives 16:05, then 16:00.
        /// </summary>
        private static DateTime applyrounding_to(DateTime to, worktimerounding wtr)
        {
            var to_extratime = to - wtr.extratime_leave; // important difference - we want the person to leave early
            switch (wtr.roundingunit_leave)
            {
                case RoundingUnit.NOROUNDING:
                    return to_extratime;
                case RoundingUnit.MINUTES1:
                    return roundtominutes_to(to_extratime, 1);
                case RoundingUnit.MINUTES5:
                    return roundtominutes_to(to_extratime, 5);
                case RoundingUnit.MINUTES15:
                    return roundtominutes_to(to_extratime, 15);
                case RoundingUnit.MINUTES30:
                    return roundtominutes_to(to_extratime, 30);
                case RoundingUnit.MINUTES60:
                    return roundtominutes_to(to_extratime, 60);
            }
            throw new Exception("Invalid rounding unit!");
        }

        /// <summary>
        /// Rounds the work start only when a rounding rule exists, the start is known and the
        /// neighbouring mode is one that IsNotWorkingRounding accepts.
        /// </summary>
        private static DateTime? applyroundingifneeded_from(PresenceMode prevpresencemode, TimeSpan? notworkinglength, DateTime? from, worktimerounding wtr)
        {
            if (wtr != null && from != null && prevpresencemode.IsNotWorkingRounding())
            {
                // The non-work gap must be of unknown length or longer than
                // minimumdelayforenterrounding; after a short break the exact time is kept.
                if (notworkinglength == null || (notworkinglength > wtr.minimumdelayforenterrounding))
                {
                    return applyrounding_from(from.Value, wtr);
                }
            }
            return from;
        }

        /// <summary>
        /// Same rules for the work end, using minimumdelayforleaverounding; the caller passes the
        /// mode of the following non-work block as prevpresencemode.
        /// </summary>
        private static DateTime? applyroundingifneeded_to(PresenceMode prevpresencemode, TimeSpan? notworkinglength, DateTime? to, worktimerounding wtr, AuthType? toauthtype)
        {
            if (wtr != null && to != null && prevpresencemode.IsNotWorkingRounding())
            {
                // Ends recorded by a CONFIG authentication are never rounded.
                if ((notworkinglength == null || (notworkinglength > wtr.minimumdelayforleaverounding)) && (toauthtype != AuthType.CONFIG))
                {
                    return applyrounding_to(to.Value, wtr);
                }
            }
            return to;
        }

        /// <summary>
        /// Groups a person's ordered presences into blocks, starting a new block whenever at-work
        /// status flips, so consecutive blocks alternate between work and non-work. Within a block,
        /// neighbours with the same non-null activity id, area, duty and mode are merged into the
        /// earlier presence. Empty input yields nothing.
        /// </summary>
        public static IEnumerable<List<presence>> concatenateworkandnonworkblocks(this IEnumerable<presence> pres)
        {
            var en = pres.GetEnumerator();
            if (en.MoveNext())
            {
                presence last = en.Current;
                var curblock = new List<presence>() { last };
                while (en.MoveNext())
                {
                    var cur = en.Current;
                    if (last.personid != cur.personid)
                        throw new ArgumentException("Presence do not belong to same person");
                    // Only the AT_WORK versus anything-else distinction separates blocks; two
                    // different non-work modes share one block.
                    if ((last.presencemode == PresenceMode.AT_WORK) == (cur.presencemode == PresenceMode.AT_WORK))
                    {
                        // Merging mutates last, which is already in curblock, and last stays the
                        // same object, so runs of three or more collapse into one.
                        if (last.activity?.activityid != null && last.activity?.activityid == cur.activity?.activityid && last.areaid == cur.areaid && last.persondutyid == cur.persondutyid && last.presencemode == cur.presencemode)
                        {
                            // concatenate
                            last.endauthentication = cur.endauthentication;
                            last.allauthentications = last.allauthentications.Concat(cur.allauthentications).Distinct().ToArray();
                            last.nextareaid = cur.nextareaid;
                            last.to = cur.to;
                            if (cur.startauthentication != null)
                                last.innerauthenticationids = (last.innerauthenticationids ?? Enumerable.Empty<int>()).Concat(cur.startauthentication.authenticationid).ToArray();
                            continue;
                        }
                        curblock.Add(cur);
                        last = cur;
                    }
                    else
                    {
                        // The finished block is yielded before the next one starts; the final
                        // block is yielded after the loop.
                        yield return curblock;
                        curblock = new List<presence>() { cur };
                        last = cur;
                    }
                }
                yield return curblock;
            }
        }

        /// <summary>
        /// Emits one window: the work block with its edges rounded, followed by the following
        /// non-work block copied with rounded times equal to raw times. With a null workblock only
        /// the non-work block is emitted.
        /// </summary>
        private static IEnumerable<roundedpresence> outputblocks(List< presence> prevnonworkblock, List<presence> workblock, List<presence> nextnonworkblock, worktimerounding wtr)
        {
            if (workblock != null)
            {
                var prevpresencemode = prevnonworkblock.Last().presencemode;
                // Total length of the preceding non-work time, or null when any of it has an open
                // start, which counts as a long enough break for rounding.
                var prevnonworklength = prevnonworkblock.Any(p => (!p.from.HasValue)) ? null : new TimeSpan?(new TimeSpan(prevnonworkblock.Sum(p => (p.to.Value - p.from.Value).Ticks)));
                // Rounded start of the whole work block, taken from its first presence.
                var fromwork = applyroundingifneeded_from(prevpresencemode, prevnonworklength, workblock.First().from.Value, wtr);
                if (nextnonworkblock == null)
                {
                    foreach (var pres in workblock)
                    {
                        var ret = new roundedpresence()
                        {
                            startauthentication = pres.startauthentication,
                            endauthentication = pres.endauthentication,
                            from = pres.from,
                            to = pres.to,
                            personid = pres.personid,
                            persondutyid = pres.persondutyid,
                            activity = pres.activity,
                            areaid = pres.areaid
                        };
                        // With no following non-work block there is no end to round, so each
                        // presence is only lifted to at least fromwork and an open end stays null.
                        ret.roundedfrom = (fromwork <= pres.from.Value) ? pres.from.Value : fromwork;
                        ret.roundedto = ((pres.to != null && (pres.to <= fromwork))) ? fromwork : pres.to;
                        ret.nextareaid = pres.nextareaid;
                        ret.innerauthenticationids = pres.innerauthenticationids;
                        ret.allauthentications = pres.allauthentications;
                        yield return ret;
                    }
                }
                else
                {
                    // Length of the following non-work time, or null if any of it is still open.
                    var nextpresencemode = nextnonworkblock.First().presencemode;
                    // Rounded end of the whole block, taken from the last presence and its end
                    // authentication type.
                    var nextnonworklength = nextnonworkblock.Any(p => (!p.to.HasValue)) ? null : new TimeSpan?(new TimeSpan(nextnonworkblock.Sum(p => (p.to.Value - p.from.Value).Ticks)));
                    var towork = applyroundingifneeded_to(nextpresencemode, nextnonworklength, workblock.Last().to.Value, wtr, workblock.Last().endauthentication?.authtype);
                    foreach (var pres in workblock)
                    {
                        var ret = new roundedpresence()
                        {
                            startauthentication = pres.startauthentication,
                            endauthentication = pres.endauthentication,
                            from = pres.from,
                            to = pres.to,
                            personid = pres.personid,
                            persondutyid = pres.persondutyid,
                            activity = pres.activity,
                            areaid = pres.areaid
                        };
                        // Each presence is clamped into [fromwork, towork]. Example with 15-minute
                        // rounding: 07:52–10:00 and 10:00–16:10 become 08:00–10:00 and
                        // 10:00–16:00. When rounding crosses, as 08:01–08:10 giving fromwork 08:15
                        // and towork 08:00, every piece gets roundedfrom 08:15 and roundedto
                        // 08:00.
                        ret.roundedfrom = (towork < fromwork)? fromwork : ((pres.from.Value > towork) ? towork : ((pres.from.Value < fromwork) ? fromwork : pres.from.Value));
                        ret.roundedto = (towork < fromwork)? towork : ((pres.to.Value < fromwork) ? fromwork : ((pres.to.Value > towork) ? towork : pres.to.Value));
                        ret.nextareaid = pres.nextareaid;
                        ret.innerauthenticationids = pres.innerauthenticationids;
                        ret.allauthentications = pres.allauthentications;
                        yield return ret;
                    }
                }
            }
            // Non-work presences are never rounded.
            if (nextnonworkblock != null)
            {
                foreach (var pres in nextnonworkblock)
                    yield return new roundedpresence()
                    {
                        startauthentication = pres.startauthentication,
                        endauthentication = pres.endauthentication,
                        from = pres.from,
                        to = pres.to,
                        personid = pres.personid,
                        persondutyid = pres.persondutyid,
                        activity = pres.activity,
                        areaid = pres.areaid,
                        roundedfrom = pres.from,
                        roundedto = pres.to,
                        nextareaid = pres.nextareaid,
                        innerauthenticationids = pres.innerauthenticationids,
                        allauthentications = pres.allauthentications
                    };
            }
        }

        /// <summary>
        /// Slides a window of (previous non-work, work, next non-work) over alternating blocks.
        /// Each non-work block is output once, as the next block of some window, and each work
        /// block is output when the window moves past it.
        /// </summary>
        public static IEnumerable<roundedpresence> roundpresence(this IEnumerable<List<presence>> pres, worktimerounding wtr)
        {
            List<presence> prevnonworkblock = null, workblock = null, nextnonworkblock = null;
            foreach (var block in pres)
            {
                if (block.First().presencemode == PresenceMode.AT_WORK)
                {
                    foreach (var ret in outputblocks(prevnonworkblock, workblock, nextnonworkblock, wtr))
                        yield return ret;
                    // Shifting the window: the non-work block after the flushed work block becomes
                    // the previous block for the new one.
                    prevnonworkblock = nextnonworkblock;
                    workblock = block;
                    nextnonworkblock = null;
                }
                else
                {
                    // Two non-work blocks in a row are rejected; concatenateworkandnonworkblocks
                    // output never produces them.
                    if (nextnonworkblock != null)
                        throw new InvalidOperationException("There is another non-work block");
                    nextnonworkblock = block;
                }
            }
            // Flushes the last window; a trailing work block with no following non-work block is
            // rounded only at its start.
            foreach (var ret in outputblocks(prevnonworkblock, workblock, nextnonworkblock, wtr))
                yield return ret;
        }

        /// <summary>
        /// Builds per person and duty the list of presence pieces, from rounded presences with
        /// their pauses and from block presences. Both sources are grouped under the same anonymous
        /// key type and then regrouped, so pieces from both end up in one combinedpresences per
        /// key.
        /// </summary>
        public static IEnumerable<combinedpresences> computecombinedpresence_all(PresenceComputer pc)
        {
            // Per person: split rounded presences around pauses, cut every piece by day, with an
            // open start measured from pc.startdate and an open end from now, then keep pieces
            // starting in [startdate, enddateplus1) or ending in (startdate, enddateplus1]. A
            // piece kept whole keeps its raw times and start note; split pieces use their cut
            // bounds as raw times.
            var ppis = pc.presencesandpauses.Select(ar => new
            {
                person = ar.Key,
                presence = ar.Value
                    .Select(r => new Tuple<roundedpresence, DateTime?, DateTime?, List<simplefromtoactivity>>(r.Item1, r.Item1.roundedfrom, r.Item1.roundedto, r.Item2))
                    .flatten(
                        fta => new { persondutyid = fta.persondutyid, from = fta.roundedfrom, to = fta.roundedto, activity = fta.activity, allauthentications = fta.allauthentications, rawfrom = fta.from, rawto = fta.to, note = fta.startauthentication?.note, areaid = fta.areaid },
                        (fta, from, to) => new { persondutyid = fta.persondutyid, from = from, to = to, activity = fta.activity, allauthentications = fta.allauthentications, rawfrom = from, rawto = to, note = (string)null, areaid = fta.areaid },
                        (fta, sfta) => new { persondutyid = fta.persondutyid, from = (DateTime?)sfta.From, to = (DateTime?)sfta.To, activity = sfta.Activity, allauthentications = fta.allauthentications, rawfrom = (DateTime?)sfta.From, rawto = (DateTime?)sfta.To, note = (string)null, areaid = fta.areaid })
                    .dividebyday(
                        (rp) => true,
                        (rp) => (rp.from.HasValue ? rp.from.Value : pc.startdate),
                        (rp) => (rp.to.HasValue ? rp.to.Value : DateTime.Now),
                        (rp, from, to) => new { persondutyid = rp.persondutyid, from = from ?? rp.from, to = to ?? rp.to, activity = rp.activity, allauthentications = rp.allauthentications, rawfrom = from ?? rp.rawfrom, rawto = to ?? rp.rawto, note = rp.note, areaid = rp.areaid })
                    .Where(i => (i.from.HasValue && i.from.Value >= pc.startdate && i.from.Value < pc.enddateplus1)
                        || (i.to.HasValue && i.to.Value > pc.startdate && i.to.Value <= pc.enddateplus1))
            }).ToList();
            var blocks = pc.blockpresences;
            // Worktime changes are read only from authentications before the period end unless the
            // piece has an activity. The block-presence key casts persondutyid to int? so both
            // anonymous key types are identical and Concat and the second GroupBy can compare them
            // by value. A block presence's vacation counts as unauthorized when it has no
            // presauth.
            return ppis.SelectMany(p => p.presence, (p, p2) => new { p, p2 })
                .GroupBy(a => new { persondutyid = a.p2.persondutyid, personid = a.p.person.personid },
                    a => new onepresence
                    {
                        from = a.p2.from,
                        to = a.p2.to,
                        activity = a.p2.activity,
                        WorktimeChangesWithoutAuthorization = a.p2.allauthentications.Where(auth => a.p2.activity != null || auth.requesttime < pc.enddateplus1).SelectMany(auth => auth.WorktimeChangesWithoutAuthorization()).ToList(),
                        VacationWithoutAuthorization = null,
                        authorizedby = a.p2.allauthentications.SelectMany(d => d.authorizedby()).Distinct().ToList(),
                        rawfrom = a.p2.rawfrom,
                        rawto = a.p2.rawto,
                        note = a.p2.note,
                        areaid = a.p2.areaid
                    })
                .Concat(blocks
                    .OrderBy(bp => bp.bp.personid).ThenBy(bp => bp.bp.persondutyid).ThenBy(bp => bp.bp.datetimefrom)
                    .GroupBy(bp => new { persondutyid = (int?)bp.bp.persondutyid, personid = bp.bp.personid },
                        bp => new onepresence { from = bp.bp.datetimefrom, to = bp.bp.datetimeto, activity = bp.act, name = bp.bp.name, description = bp.bp.GetDescription(), WorktimeChangesWithoutAuthorization = new List<worktimechange>(), VacationWithoutAuthorization = ((bp.vac?.presauth == null)? bp.vac : null), authorizedby = ((bp.vac?.presauth != null) ? new List<int?> {bp.vac.presauth.authorizedby } : new List<int?>()), vacationid = bp.bp.vacationid, holidayid = bp.bp.holidayid, rawfrom = bp.bp.datetimefrom, rawto = bp.bp.datetimeto, note = bp.vac?.note, areaid = null}))
                .GroupBy(g => g.Key)
                .Select(rpi => new combinedpresences { personid = rpi.Key.personid, persondutyid = rpi.Key.persondutyid, presence = rpi.SelectMany(a => a) });
        }

        /// <summary>
        /// Keeps only pieces with an activity whose mode ToBeProcessed allows, and drops groups
        /// left empty.
        /// </summary>
        public static IEnumerable<combinedpresences> computecombinedpresence(PresenceComputer pc)
        {
            var ret = computecombinedpresence_all(pc).ToList();
            // ToList above is needed: the filter is stored on materialized objects, whereas
            // re-enumerating computecombinedpresence_all would build fresh ones.
            ret.ForEach(cp => cp.presence = cp.presence.Where(p => p.activity != null && p.activity.presencemode.ToBeProcessed()));
            return ret.Where(cp => cp.presence.Any());
        }

        /// <summary>
        /// Left-joins every duty of every person to its combined presences, keeping duties that
        /// overlap the period or have presences. Groups without a duty are appended as HOURS
        /// reporting with no wage data.
        /// </summary>
        public static IEnumerable<enrichedcombinedpresence> computeenrichedcombinedpresence(PresenceComputer pc)
        {
            var ret = computecombinedpresence(pc).ToList();
            // Overlap means starting before enddateplus1 and not ending before startdate; a null
            // todate counts as ongoing. Duties without presences get an empty presence array.
            return 
                    pc.persons.Values.SelectMany(p => p.personduties, (p, pd) => new { p, pd })
                .GroupJoin(ret, a => (int?)a.pd.persondutyid, ppi => ppi.persondutyid,
                    (a, ippi) => new { a, ippi })
                .SelectMany((a) => a.ippi.DefaultIfEmpty(), (a, ppi) => new { a, ppi })
                .Where((a) => !(a.a.a.pd.fromdate >= pc.enddateplus1 || (a.a.a.pd.todate.HasValue && a.a.a.pd.todate.Value < pc.startdate)) || a.ppi != null)
                .Select((a) => new enrichedcombinedpresence
                {
                    persondutyid = a.a.a.pd.persondutyid,
                    person = a.a.a.p,
                    reportingtype = a.a.a.pd.reportingtype,
                    dayhours = a.a.a.pd.dayhours,
                    mealticketsafterhours = a.a.a.pd.mealticketafterhours,
                    hourlywage = a.a.a.pd.hourlywage,
                    fixedwage = a.a.a.pd.fixedwage,
                    presence = (a.ppi != null) ? a.ppi.presence : Array.Empty<onepresence>()
                })
                .Concat(ret.Where(ppi => !ppi.persondutyid.HasValue).Select(ppi => new enrichedcombinedpresence { persondutyid = null, person = pc.persons[ppi.personid], reportingtype = ReportingType.HOURS, dayhours = null, mealticketsafterhours=null,  hourlywage = null, fixedwage = null, presence = ppi.presence }));
        }

        /// <summary>
        /// Compute realized presence, generated pauses and logically split it to person-person duties
        /// </summary>
        public static IEnumerable<personstat> computepersonstats(CsbehereDbContext dbctx, DateTime startdate, DateTime enddate, int[] personids)
        {
            // enddate is inclusive; everything below works with the exclusive day after it.
            var enddateplus1 = enddate.AddDays(1);
            // Example: March 1 to March 31 gives enddateplus1 April 1, so both flags are true;
            // March 1 to April 30 is whole months but not one month.
            var iswholemonths = startdate.Day == 1 && enddateplus1.Day == 1;
            var isonewholemonth = iswholemonths && enddateplus1 == startdate.AddMonths(1);
            var fut = dbctx.personduties.AsQueryable();
            if (personids != null)
            {
                // Person ids become int? to match the nullable personid column in the Contains
                // filter.
                var personidsnull = Array.ConvertAll(personids, pid => new int?(pid));
                fut = fut.Where(pd => personidsnull.Contains(pd.personid));
            }
            // Future from Z.EntityFramework.Plus defers this query so it can be batched with other
            // future queries on the context; it runs when prefut is first enumerated.
            var prefut = fut.Include(pd => pd.person).Include(pd => pd.persondutymonthworksums).Future();

            var pc = new PresenceComputer(dbctx, startdate, enddateplus1, personids);
            // Rounded and grouped presence for the period, materialized once and joined below.
            var ppis = computecombinedpresence(pc).ToList();

            // Duties that have presence are kept below even if their dates do not overlap the
            // period.
            var dutyidsonpresences = ppis.Where(cp => cp.persondutyid.HasValue).Select(cp => cp.persondutyid.Value).ToList();
            // Left joins: shift hours per duty default to 0 and presence defaults to null.
            // Required time is the duty's shift hours; total time sums modes ToBeIncluded; working
            // time sums AT_WORK; non-working is the difference. Month work sums are read for the
            // month only when the period is exactly one month, and for the months before and after
            // only when it spans whole months; SingleOrDefault throws if more than one record
            // matches.
            return prefut.Where(pd => ((pd.fromdate < enddateplus1) && !(pd.todate.HasValue && pd.todate.Value < startdate)) || dutyidsonpresences.Contains(pd.persondutyid)).ToList().GroupJoin(
                    pc.personshifts.SelectMany(ps => ps).GroupBy(ps => ps.persondutyid).Select(g => new { persondutyid = g.Key, dutysum = g.Sum(ps => ps.hours) }).ToList(),
                    pd => pd.persondutyid, ss => ss.persondutyid, (pd, gss) => new { pd, gss })
                    .SelectMany(a => a.gss.DefaultIfEmpty(new { persondutyid = a.pd.persondutyid, dutysum = 0.0m }), (a, ss) => new { a, ss })
                    .GroupJoin(ppis,
                        a => (int?)a.a.pd.persondutyid, cp => cp.persondutyid,
                        (a, gcp) => new { a, gcp })
                    .SelectMany((a) => a.gcp.DefaultIfEmpty(), (a, cp) => new { a, cp })
                    .Select(a => new { a, requiredpresence = TimeSpan.FromHours((double)a.a.a.ss.dutysum) })
                    .Select(a => new
                    {
                        a,
                        totalpresence = (a.a.cp == null) ? TimeSpan.Zero : a.a.cp.presence.Where(op => op.activity.presencemode.ToBeIncluded()).Sum(op => op.getlength(startdate))
                    })
                    .Select(a => new
                    {
                        a,
                        workingpresence = (a.a.a.cp == null) ? TimeSpan.Zero : a.a.a.cp.presence.Where(op => op.activity.presencemode == PresenceMode.AT_WORK).Sum(op => op.getlength(startdate))
                    })
                    .Select(a => new
                    {
                        a,
                        nonworkingpresence = a.a.totalpresence - a.workingpresence
                    })
                    .Select(a => new { a, presencegroups = (a.a.a.a.a.cp == null) ? null : a.a.a.a.a.cp.presence.GroupBy(p => p.activity.activityid) })
                    .Select(a => new
                    {
                        a,
                        worksum = isonewholemonth ? a.a.a.a.a.a.a.a.a.pd.persondutymonthworksums
                            .SingleOrDefault(pdmws => pdmws.month >= startdate && pdmws.month < enddateplus1) : null
                    })
                    .Select(a => new
                    {
                        a,
                        prevworksum = iswholemonths ? a.a.a.a.a.a.a.a.a.a.pd.persondutymonthworksums
                            .SingleOrDefault(pdmws => pdmws.month >= startdate.AddMonths(-1) && pdmws.month < startdate) : null
                    })
                    .Select(a => new
                    {
                        a,
                        nextworksum = iswholemonths ? a.a.a.a.a.a.a.a.a.a.a.pd.persondutymonthworksums
                            .SingleOrDefault(pdmws => pdmws.month >= enddateplus1 && pdmws.month < enddateplus1.AddMonths(1)) : null
                    })
                    .Select(a =>
                    {
                        // Each Select wraps the previous result in a new a field, so each value
                        // sits at the depth of the step that added it; adding or removing a step
                        // changes every a.a path here.
                        var pd = a.a.a.a.a.a.a.a.a.a.a.a.pd;
                        var ss = a.a.a.a.a.a.a.a.a.a.a.ss;
                        var cp = a.a.a.a.a.a.a.a.a.cp;
                        var requiredpresence = a.a.a.a.a.a.a.a.requiredpresence;
                        var totalpresence = a.a.a.a.a.a.a.totalpresence;
                        var workingpresence = a.a.a.a.a.a.workingpresence;
                        var nonworkingpresence = a.a.a.a.a.nonworkingpresence;
                        var presencegroups = a.a.a.a.presencegroups;
                        var worksum = a.a.a.worksum;
                        var prevworksum = a.a.prevworksum;
                        var nextworksum = a.nextworksum;
                        // endminutes prefers this month's closing value, then next month's
                        // opening, otherwise the previous closing plus total minus required
                        // minutes, truncated: 120 + 9600.5 - 160h*60 gives 120. Day counts divide
                        // hours by dayhours and truncate to half days: 20h at 8 gives 2.5, 19h
                        // gives 2.0. Days worked use required minus non-working time once total
                        // exceeds required. Hours are truncated to half hours; hourly wage uses
                        // whole hours; GUEST gets the fixed wage.
                        return new personstat
                        {
                            startdate = startdate,
                            enddateplus1 = enddateplus1,
                            person = pd.person,
                            personduty = pd,
                            worksum = worksum,
                            hassomepreviousworksum = pd.persondutymonthworksums.Any(pdmws => pdmws.month < startdate),
                            prevworksum = prevworksum,
                            nextworksum = nextworksum,
                            hassomenextworksum = pd.persondutymonthworksums.Any(pdmws => pdmws.month >= enddateplus1),
                            startminutes = (prevworksum?.monthendminutes ?? worksum?.monthstartminutes),
                            endminutes = (worksum?.monthendminutes ?? (nextworksum?.monthstartminutes ?? ((prevworksum?.monthendminutes == null)? null : new int?((int)Math.Truncate((decimal)prevworksum.monthendminutes.Value + (decimal)totalpresence.TotalMinutes - ss.dutysum * 60))))),
                            note = worksum?.note,
                            dutysum = requiredpresence,
                            presencesum = totalpresence,
                            activitysums = (pd.reportingtype != ReportingType.FIXEDWAGE_DAILYHOURS_LUNCHTICKETS || !pd.dayhours.HasValue || cp == null) ? null : presencegroups.ToNullingDictionary(g => g.Key, g => g.Sum(op => op.getlength(startdate))),
                            activitydaycounts = (pd.reportingtype != ReportingType.FIXEDWAGE_DAILYHOURS_LUNCHTICKETS || !pd.dayhours.HasValue || cp == null) ? null : presencegroups.ToNullingDictionary(g => g.Key, g => Math.Truncate(g.Sum(op => op.getlength(startdate)).TotalHours / (double)pd.dayhours.Value*2)/2), // here we want day as a floating point number
                            activitydays = (pd.reportingtype != ReportingType.FIXEDWAGE_DAILYHOURS_LUNCHTICKETS || !pd.dayhours.HasValue || cp == null) ? null : presencegroups.ToDefaultingDictionary(g => g.Key, g => string.Join(", ", g.Select(op => op.from.Value.Date).Distinct().Select(d => d.ToString("d.M."))), (string)null),
                            containsunauthorized = (cp != null) && cp.presence.Any(op => op.authorizationmissing),
                            odpracovanodni = (pd.reportingtype != ReportingType.FIXEDWAGE_DAILYHOURS_LUNCHTICKETS || !pd.dayhours.HasValue || cp == null) ? new double?() : (Math.Truncate(((totalpresence > requiredpresence) ? requiredpresence - nonworkingpresence : workingpresence).TotalHours / (double)pd.dayhours.Value * 2)/2),
                            odpracovanohodin = ((pd.reportingtype != ReportingType.HOURS && pd.reportingtype != ReportingType.HOURLYWAGE_HOURS_LUNCHTOKENS) || cp == null) ? new double?() : new double?(Math.Truncate(totalpresence.TotalHours*2)/2),
                            prescasdni = (pd.reportingtype != ReportingType.FIXEDWAGE_DAILYHOURS_LUNCHTICKETS || !pd.dayhours.HasValue || cp == null) ? new double?() : (Math.Truncate(((totalpresence > requiredpresence) ? totalpresence - requiredpresence : TimeSpan.Zero).TotalHours / (double)pd.dayhours.Value * 2)/2),
                            wage = (pd.reportingtype == ReportingType.HOURLYWAGE_HOURS_LUNCHTOKENS) ? new double?(Math.Truncate(totalpresence.TotalHours) * (double)pd.hourlywage.Value) : ((pd.reportingtype == ReportingType.GUEST) ? new double?((double)pd.fixedwage.Value) : new double?())
                        };
                    });
        }

        /// <summary>
        /// Sums the balance of the person's statistics over the period, optionally only for the
        /// listed duty ids.
        /// </summary>
        public static TimeSpan computepersonbalance(CsbehereDbContext dbctx, DateTime startdate, DateTime enddate, int personid, IEnumerable <int> persondutyids = null)
        {
            var stats1 = computepersonstats(dbctx, startdate, enddate, new int []{ personid});
            if(persondutyids != null)
                return stats1.Where(d => persondutyids.Contains(d.personduty.persondutyid)).Sum(d => d.balance);
            else
                return stats1.Sum(d => d.balance);
        }

        /// <summary>
        /// Converts one person's rounded presences with pauses into PersonPresence objects.
        /// Presences with neither activity nor area are gaps and are not emitted themselves; two
        /// gaps in a row produce a presence spanning from the first one's end to the second one's
        /// start.
        /// </summary>
        private static IEnumerable<PersonPresence> MakePresences(IEnumerable<Tuple<roundedpresence, List<simplefromtoactivity>>> input, Dictionary<int,area> areas)
        {
            // An open start becomes DateTime.MinValue and an open end becomes the current time,
            // with IsOpen set; the area comes from the dictionary by areaid.
            PersonPresence topersonpresence(Tuple<roundedpresence, List<simplefromtoactivity>> pres)
            {
                PersonPresence ret = new PersonPresence(pres.Item1.startauthentication, pres.Item1.endauthentication)
                { Activity = pres.Item1.activity, Area = pres.Item1.areaid.HasValue? areas[pres.Item1.areaid.Value] : null,
                            Interval = new Data.Interval((pres.Item1.activity != null || pres.Item1.areaid != null)? (pres.Item1.from.HasValue ? pres.Item1.from.Value : DateTime.MinValue) : pres.Item1.to.Value, pres.Item1.to.HasValue ? pres.Item1.to.Value : DateTime.Now),
                            RoundedInterval = new Data.Interval((pres.Item1.activity != null || pres.Item1.areaid != null) ? (pres.Item1.roundedfrom.HasValue ? pres.Item1.roundedfrom.Value : DateTime.MinValue) : pres.Item1.roundedto.Value, pres.Item1.roundedto.HasValue ? pres.Item1.roundedto.Value : DateTime.Now),
                            IsOpen = pres.Item1.to == null, Presence = pres.Item1, Pauses = pres.Item2
                        };
                return ret;
            }

            // current trails one item behind so each presence can be compared with its successor.
            var en = input.GetEnumerator();
            if (en.MoveNext())
            {
                var current = en.Current;
                while (en.MoveNext())
                {
                    var cur = en.Current;
                    // A gap followed by a presence with activity or area produces nothing here;
                    // that presence is emitted on its own turn.
                    if (current.Item1.activity == null && current.Item1.areaid == null)
                    {
                        // The span between two consecutive gaps is closed, has no pauses and keeps
                        // the first gap as its Presence.
                        if (cur.Item1.activity == null && cur.Item1.areaid == null)
                            yield return new PersonPresence(current.Item1.endauthentication, cur.Item1.startauthentication) { Activity = null, Area = null, Interval = new Data.Interval(current.Item1.to.Value, cur.Item1.from.Value), RoundedInterval = new Data.Interval(current.Item1.roundedto.Value, cur.Item1.roundedfrom.Value), IsOpen = false, Presence = current.Item1, Pauses=Enumerable.Empty<simplefromtoactivity>() };
                    }
                    else
                    {
                        yield return topersonpresence(current);
                    }
                    current = cur;
                }
                // A final gap is dropped; a final real presence is emitted.
                if (current.Item1.activity != null || current.Item1.areaid != null)
                    yield return topersonpresence(current);
            }
        }

        /// <summary>
        /// One PersonAndPersence per person in the computer's presence data, with areas resolved
        /// from pc.areas.
        /// </summary>
        public static List< PersonAndPersence> FindPresenceAndPauses(PresenceComputer pc)
        {
            return pc.presencesandpauses.Select(it => new PersonAndPersence { Person = it.Key, Presence = PresenceUtils.MakePresences(it.Value, pc.areas).ToList()}).ToList();
        }

        /// <summary>
        /// Returns the parts of the rounded presence lying outside every shift's maxdatetimefrom to
        /// mindatetimeto span. An open end is measured to now.
        /// </summary>
        public static List<PositiveInterval> FindOutOfShifts(this roundedpresence rp, IEnumerable<computepersonshifts_Result> shifts)
        {
            // Crossed rounding, with roundedfrom after roundedto as outputblocks can produce, has
            // no time outside shifts.
            if (rp.roundedfrom != null && rp.roundedto != null && rp.roundedfrom.Value > rp.roundedto.Value) return new List<PositiveInterval>();
            var rpc = new List<PositiveInterval>();
            rpc.Add(new PositiveInterval(rp.roundedfrom.Value, rp.roundedto.HasValue ? rp.roundedto.Value : DateTime.Now));
            var inhours = rpc;
            // Each shift is subtracted from every remaining piece, so one piece can become up to
            // several.
            foreach (var shift in shifts)
            {
                var hrs = new List<PositiveInterval>();
                foreach (var h in inhours)
                    hrs.AddRange(h.Except(shift.maxdatetimefrom.Value, shift.mindatetimeto.Value));
                inhours = hrs;
            }
            return inhours;
        }

        /// <summary>
        /// Computes a person's running balance up to yesterday, using its own database context, and
        /// returns it with the start date used for duties that have no closed month.
        /// </summary>
        public static (DateTime?,TimeSpan?) ComputeTotalSaldo(int userID)
        {
            using (var dbctx = new CsbehereDbContext())
            {
                // Time of the person's earliest authentication.
                var firstBalance = dbctx.authentications.Where(a => a.personid == userID).OrderBy(a => a.requesttime).FirstOrDefault()?.requesttime;
                // fromdate of the person's duty with the greatest fromdate.
                var firstDuty = dbctx.personduties.Where(d => d.personid == userID).MaxBy(d => d.fromdate)?.fromdate;
                DateTime? start = null;
                // The start is the later of the two, and stays null if either is missing.
                if (firstBalance != null && firstDuty != null)
                    start = (firstDuty > firstBalance) ? firstDuty : firstBalance;
                TimeSpan totalsum = TimeSpan.Zero;
                List<int> allPersonDutyIds = new List<int>();
                // Only duties active today contribute.
                foreach (var duty in dbctx.personduties.Where(pd => pd.personid == userID && pd.fromdate <= DateTime.Today && (pd.todate == null || pd.todate >= DateTime.Today)))
                {
                    // The latest month work sum with a closing value; the balance continues from
                    // the month after it.
                    var lastinst = dbctx.persondutymonthworksums.Where(pdms=>pdms.persondutyid == duty.persondutyid && pdms.monthendminutes != null).OrderByDescending(pdms=>pdms.month).FirstOrDefault();
                    // Duties without a closed month are computed together from start below.
                    // Example: a February record closing at 90 minutes adds 90 minutes plus the
                    // balance from March 1 to yesterday.
                    if (lastinst == null)
                        allPersonDutyIds.Add(duty.persondutyid);
                    else
                        totalsum += TimeSpan.FromMinutes(lastinst.monthendminutes.Value)+computepersonbalance(dbctx, lastinst.month.AddMonths(1), DateTime.Today.AddDays(-1), userID, new int[] { duty.persondutyid});
                }
                if (allPersonDutyIds.Any())
                {
                    // When some duty needs the start date but it is unknown, both results are
                    // null.
                    if (start == null)
                        return (null, null);
                    totalsum += computepersonbalance(dbctx, start.Value, DateTime.Today.AddDays(-1), userID, allPersonDutyIds);
                }
                return (start, totalsum);
            }
        }
    }
}
