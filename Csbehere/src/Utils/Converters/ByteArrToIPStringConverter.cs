using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Csbehere.Utils.Converters
{
    class ByteArrToIPStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return null;
            return string.Join(".", ((byte[])value).Select(b => b.ToString()));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return null;
            // Each part goes through Convert.ToByte, so a part that is not a whole number from 0
            // to 255 throws.
            return ((string)value).Split('.').Select(b => System.Convert.ToByte(b)).ToArray();
        }
    }
}
