/*
 * Formats a vacation as its start date. It adds a half-day tag when the vacation starts after 0 or
 * ends before 1, and otherwise shows a date range when the vacation spans several days.
 */
using JalnoTro;
using System;
using System.Windows.Data;

namespace Csbehere.Utils.Converters
{
    class VacationToDecoratedDurationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is vacation v)
            {
                var s = v.datefrom.ToShortDateString();
                // The half-day checks come first, so a multi-day vacation with a partial start or
                // end shows only its start date and the tag.
                if (v.timefrom != 0.0m)
                    s += " (druhá polovina)";
                else
                if (v.timeto != 1.0m)
                    s += " (první polovina)";
                else
                if (v.datefrom.Date != v.dateto.Date)
                    s += " - " + v.dateto.ToShortDateString();
                return s;
            }
            // Null, or any value that is not a vacation, throws.
            throw new ApplicationException("Unexpected converter arguments");
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
