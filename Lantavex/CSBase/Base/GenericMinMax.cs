/*
 * Picks the smaller or larger of two comparable values; on a tie, Min and Max both return the
 * first argument.
 */
using System;

namespace Lantavex.Base
{
    public static class GenericMinMax
    {
        public static T Min<T>(T a, T b) where T : IComparable<T>
        {
            return a.CompareTo(b) <= 0 ? a : b;
        }

        public static T Max<T>(T a, T b) where T : IComparable<T>
        {
            return a.CompareTo(b) >= 0 ? a : b;
        }
    }
}
