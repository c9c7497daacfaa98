using System;

namespace Lantavex.Base
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Midnight of the first day of the date's month.
        /// </summary>
        public static DateTime StartOfMonth(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, 1, 0, 0, 0, date.Kind);
        }

        /// <summary>
        /// The last moment (last tick) of the date's month.
        /// </summary>
        public static DateTime EndOfMonth(this DateTime date)
        {
            return date.StartOfMonth().AddMonths(1).AddTicks(-1);
        }

        /// <summary>
        /// Midnight of the last day of the date's month.
        /// </summary>
        public static DateTime LastDayOfMonth(this DateTime date)
        {
            return date.StartOfMonth().AddMonths(1).AddDays(-1);
        }

        /// <summary>
        /// The earlier of the two times.
        /// </summary>
        public static DateTime Min(this DateTime a, DateTime b) => a <= b ? a : b;

        /// <summary>
        /// Whether the span from..to (both days included) meets the interval; a missing bound of
        /// the interval is open.
        /// </summary>
        public static bool IsInInterval(this DateTime from, DateTime to, DateTime? intervalFrom, DateTime? intervalTo)
            => (intervalTo == null || from <= intervalTo) && (intervalFrom == null || to >= intervalFrom);
    }
}
