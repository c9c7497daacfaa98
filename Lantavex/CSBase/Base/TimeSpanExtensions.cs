using System;

namespace Lantavex.Base
{
    public static class TimeSpanExtensions
    {
        /// <summary>
        /// Whole hours and minutes with the sign of the span, e.g. "-12:05" or "37:30".
        /// </summary>
        public static string ToHoursAndMinutes(this TimeSpan span)
        {
            return $"{(span.Ticks < 0 ? "-" : "")}{(int)Math.Abs(span.TotalHours)}:{Math.Abs(span.Minutes):00}";
        }
    }
}
