/*
 * An Interval that cannot run backwards, with a subtraction that returns the zero, one or two
 * pieces left after removing a range.
 */
using System;
using System.Collections.Generic;

namespace MilaLio.Data
{
    public class PositiveInterval:Interval
    {
        public PositiveInterval(DateTime from, DateTime to) : base(from, to)
        {
            if (to < from)
            {
                throw new ArgumentException();
            }
        }

        public IEnumerable<PositiveInterval> Except(DateTime from, DateTime to)
        {
            if (to < from)
            {
                throw new ArgumentException();
            }

            // A range that misses or only touches this interval leaves it whole.
            if (from >= To || to <= From)
            {
                yield return this;
            }
            else
            {
                // [1,5] minus [2,3] yields [1,2] and [3,5]; a covering range yields nothing.
                if (from > From)
                {
                    yield return new PositiveInterval(From, from);
                }
                if (to < To)
                {
                    yield return new PositiveInterval(to, To);
                }
            }
        }
    }
}
