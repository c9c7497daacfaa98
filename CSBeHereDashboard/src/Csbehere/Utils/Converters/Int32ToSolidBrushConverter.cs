/*
 * Turns a packed 32-bit ARGB integer into a WPF SolidColorBrush. It can be called directly through
 * the static Convert, or used one way as an XAML binding converter.
 */
using System;
using System.Text;
using System.Windows.Data;
using System.Windows.Media;

namespace Csbehere.Utils.Converters
{
    public class Int32ToSolidBrushConverter : IValueConverter
    {
        public static SolidColorBrush Convert(int value)
        {
            // On little-endian hardware byte 3 is the top byte, so 0xFF102030 gives alpha FF, red
            // 10, green 20 and blue 30.
            var colorBytes = BitConverter.GetBytes(value);
            return new SolidColorBrush(Color.FromArgb(colorBytes[3], colorBytes[2], colorBytes[1], colorBytes[0]));
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Convert((int)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
