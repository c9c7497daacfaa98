/*
 * Converts a signed count of minutes into hours:minutes text for WPF bindings, and parses such
 * text back into minutes. An empty or unparsable input gives null.
 */
using System;
using System.Windows.Data;

namespace Csbehere.Utils.Converters
{
    public class MinutesHMConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return "";
            // The value must be a boxed int, or the unboxing throws.
            return ToString((int)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string s = value as string;
            if (s == null || string.IsNullOrWhiteSpace(s))
                return null;
            s = s.Trim();
            int sign;
            // A leading minus applies to the whole value, so "-1:30" gives -90, not -60 + 30.
            if (s.StartsWith("-"))
            {
                sign = -1;
                s = s.Substring(1).Trim();
            }
            else
                sign = 1;
            var tv = s.Split(':');
            if (tv.Length < 1) return null;
            int vh;
            if (!int.TryParse(tv[0], out vh)) return null;
            // Text without a colon counts as whole hours, so "2" gives 120. Minutes are not
            // range-checked ("1:75" gives 135), and parts after the second are ignored.
            if (tv.Length >= 2)
            {
                int vm;
                if (!int.TryParse(tv[1], out vm)) return null;
                return sign * (vh * 60 + vm);
            }
            return sign * vh * 60;
        }

        public static string ToString(int value)
        {
            string s;
            if (value >= 0)
                s = "";
            else
            {
                s = "-";
                value = -value;
            }
            // Example: -75 becomes "-1:15". Minutes are padded to two digits, and hours are not.
            s += string.Format("{0}:{1,2:D2}", value / 60, value % 60);
            return s;
        }
    }
}
