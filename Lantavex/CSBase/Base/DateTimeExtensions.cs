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
    }
}
