using System;

namespace Csbehere.Utils
{
    public static class MathUtils
    {
        /// <summary>
        /// The time at fraction t between from and to, e.g. 0.5 over 08:00–16:00 gives 12:00.
        /// </summary>
        public static DateTime Lerp(DateTime from, DateTime to, float t) => from + TimeSpan.FromTicks((long)((to - from).Ticks * (double)t));
    }
}
