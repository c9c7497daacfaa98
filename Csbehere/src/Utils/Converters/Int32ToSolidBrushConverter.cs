/*
 * Builds a solid brush from an int that holds a colour packed as alpha, red, green and blue, from
 * the highest byte down.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Csbehere.Utils.Converters
{
    public class Int32ToSolidBrushConverter : IValueConverter
    {
        public static SolidColorBrush Convert(int value)
        {
            byte[] bytes = BitConverter.GetBytes(value);

            // GetBytes follows the machine's byte order. On little-endian hardware bytes[3] is the
            // top byte, so the bit pattern 0xFF0000FF gives opaque blue.
            return new SolidColorBrush(Color.FromArgb(bytes[3], bytes[2], bytes[1], bytes[0]));
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => Convert((int)value);
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }
}
