using System;
using System.Windows.Data;
using Lantavex.Base;

namespace Csbehere.Utils.Converters
{
    /// <summary>
    /// Lets a date picker choose a month: any picked day goes back as the first day of its month.
    /// </summary>
    public class StartOfMonthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => value;

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) =>
            value is DateTime d ? d.StartOfMonth() : value;
    }
}
