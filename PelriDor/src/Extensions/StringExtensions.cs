using System;
using System.Globalization;

namespace PelriDor.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// A date and time sent by the browser (e.g. "2024-03-05T14:30"); null when empty or not a date.
        /// </summary>
        public static DateTime? ToDateTime(this string value)
        {
            if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var result))
                return result;
            return null;
        }
    }
}
