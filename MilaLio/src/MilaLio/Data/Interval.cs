/*
 * Holds a span between two DateTimes that may run backwards. Length reports zero for a backwards
 * span, and the intersection helpers work out overlaps, where spans that only share an endpoint
 * count as not overlapping.
 */
using MilaLio.Utils;
using System;

namespace MilaLio.Data
{
    public class Interval : IInterval
    {
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public TimeSpan Length => (To > From) ? (To - From) : TimeSpan.Zero;
        public bool IsNegative => To < From;

        public Interval(DateTime from, DateTime to)
        {
            From = from;
            To = to;
        }

        public Interval(DateTime date) : this(date, date)
        {
        }

        public Interval AddDays(double value)
        {
            return new Interval(From.AddDays(value), To.AddDays(value));
        }

        public bool IsIntersecting(Interval other)
        {
            // The comparisons are strict, so [1:00,2:00] and [2:00,3:00] do not intersect.
            return (From < other.To) && (other.From < To);
        }

        public bool IsIntersecting(DateTime from, DateTime to)
        {
            return (From < to) && (from < To);
        }

        public Interval Intersect(Interval other)
        {
            // Disjoint inputs give a backwards result: [1,2] with [3,4] yields From 3 and To 2, so
            // IsNegative is true and Length is zero.
            return new Interval((From > other.From) ? From : other.From, (To < other.To) ? To : other.To);
        }

        public Interval Intersect(DateTime from, DateTime to)
        {
            DateTime newFrom;
            if (From < from)
            {
                // This interval lies wholly before the range, so the result is a zero-length
                // interval at its start: [1,2] with [3,4] gives [3,3].
                if (To < from)
                {
                    return new Interval(from, from);
                }
                newFrom = from;
            }
            else
            {
                newFrom = From;
            }

            DateTime newTo;
            if (To > to)
            {
                // This interval lies wholly after the range, so the result collapses to [to,to].
                if (From > to)
                {
                    return new Interval(to, to);
                }
                newTo = to;
            }
            else
            {
                newTo = To;
            }
            return new Interval(newFrom, newTo);
        }
    }
}
