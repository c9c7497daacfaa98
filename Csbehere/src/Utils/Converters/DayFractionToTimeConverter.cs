/*
 * Maps a pair of decimal bounds to a DayFraction and back: 0 to 0.5 is First, 0.5 to 1 is Second,
 * and 0 to 1 is Complete. ConvertBack returns the same pairs, so for these three cases the two
 * directions undo each other, and any other pair throws.
 */
using MilaLio.Const;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Csbehere.Utils.Converters
{
    class DayFractionToTimeConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Each value must be a boxed decimal; a boxed double or int fails this unboxing
                // cast and is reported as an unsupported type. Only the first two values are
                // compared.
                var p = (from d in values select (decimal)d).ToArray();
                if ((p[0] == 0.0M && p[1] == 0.5M)) return DayFraction.First;
                else if ((p[0] == 0.5M && p[1] == 1.0M)) return DayFraction.Second;
                else if ((p[0] == 0.0M && p[1] == 1.0M)) return DayFraction.Complete;
                else throw new InvalidOperationException("Unknown DayFraction values");
            }
            catch (InvalidCastException)
            {
                throw new InvalidOperationException("Type not supported");
            }
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            if (value is DayFraction st)
                switch (st)
                {
                    // Cast<object> boxes each decimal so the result is the object array that a
                    // multi-binding hands back to its sources.
                    case DayFraction.First: return new decimal[] { 0.0M, 0.5M }.Cast<object>().ToArray();
                    case DayFraction.Second: return new decimal[] { 0.5M, 1.0M }.Cast<object>().ToArray();
                    case DayFraction.Complete: return new decimal[] { 0.0M, 1.0M }.Cast<object>().ToArray();
                    default: throw new InvalidOperationException("Unknown DayFraction");
                }
            else
                throw new InvalidOperationException("Type not supported");
        }
    }
}
