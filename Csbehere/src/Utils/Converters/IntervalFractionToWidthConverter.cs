/*
 * Gives a star-sized width equal to the first interval's length divided by the second's, so
 * sibling columns share space in proportion to their durations.
 */
using MilaLio.Data;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Csbehere.Utils.Converters
{
    class IntervalFractionToWidthConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            object a = values[0];
            object b = values[1];
            if (b is Interval i2 && a is Interval i1)
            {
                // A zero-length second interval would divide by zero, so the column gets a width
                // of zero pixels instead.
                if (i2.Length.TotalSeconds != 0)
                    return new GridLength(Math.Max(0, i1.Length.TotalSeconds / i2.Length.TotalSeconds), GridUnitType.Star);
                else
                    return new GridLength(0, GridUnitType.Pixel);
            }
            throw new NotSupportedException("Converter input types not supported");
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
