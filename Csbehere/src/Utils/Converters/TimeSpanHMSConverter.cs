using System;
using System.Windows.Data;

namespace Csbehere.Utils.Converters
{
    /// <summary>
    /// Shows a time span as hours:minutes:seconds with whole hours past a day, e.g. 26:05:00;
    /// null shows as empty.
    /// </summary>
    public class TimeSpanHMSConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!(value is TimeSpan ts)) return "";
            var sign = ts < TimeSpan.Zero ? "-" : "";
            ts = ts.Duration();
            return $"{sign}{(int)ts.TotalHours}:{ts.Minutes:00}:{ts.Seconds:00}";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => throw new NotSupportedException();
    }
}
