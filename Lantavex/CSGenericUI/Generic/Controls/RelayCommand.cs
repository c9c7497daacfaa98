/*
 * Holds static values that data grids in XAML can bind to: four virtualization switches, all true,
 * a recycling virtualization mode, and one shared converter that shows a number of minutes as
 * hours and two-digit minutes and reads such text back.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace Lantavex.UI.Generic.Controls
{
    /// <summary>
    /// Shared values for data grids in XAML: the virtualization settings and the converter between minutes and
    /// "h:mm" text.
    /// </summary>
    public static class RelayCommand
    {
        public static readonly bool selectorEnableColumnVirtualization = true;
        public static readonly bool selectorEnableRowVirtualization = true;
        public static readonly bool selectorIsItemsHostVirtualizable = true;
        public static readonly bool selectorIsVirtualizing = true;
        public static readonly VirtualizationMode selectorVirtualizationMode = VirtualizationMode.Recycling;

        public static readonly IValueConverter convMinutesToString = new MinutesToStringConverter();

        private sealed class MinutesToStringConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (value == null) return "";
                var minutes = System.Convert.ToInt32(value);
                // The sign is written once in front and both parts use the absolute value, so -75
                // becomes "-1:15" and 605 becomes "10:05"; hours are not capped at 24.
                return (minutes < 0 ? "-" : "") + $"{Math.Abs(minutes) / 60}:{Math.Abs(minutes) % 60:00}";
            }

            /// <summary>
            /// Takes "h:mm" (optionally negative) or plain minutes; empty text is null.
            /// </summary>
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                var s = (value as string)?.Trim();
                if (string.IsNullOrEmpty(s)) return null;
                var negative = s.StartsWith("-");
                var parts = s.TrimStart('-').Split(':');
                // "1:30" gives 90, "-1:30" gives 90 and is then negated to -90, and "45" gives 45;
                // parts after the second colon are ignored, and text that is not a number makes
                // int.Parse throw.
                var minutes = parts.Length == 1 ? int.Parse(parts[0], culture) : int.Parse(parts[0], culture) * 60 + int.Parse(parts[1], culture);
                return negative ? -minutes : minutes;
            }
        }
    }
}
