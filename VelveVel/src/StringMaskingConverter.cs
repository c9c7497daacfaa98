/*
 * One-way binding converter that hides a string by repeating a mask character once per character,
 * so "1234" becomes "****".
 */
using System;
using System.Windows.Data;

namespace VelveVel
{
    public class StringMaskingConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // ConverterParameter, when given, must be a char; a null value passes through as null.
            return value == null ? null : new string(parameter == null ? '*' : (char)parameter, ((string)value).Length);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
