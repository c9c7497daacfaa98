/*
 * Maps a service state string to a fixed brush for bindings: "Running" gives green, "?" or a
 * non-string value gives gray, and any other string gives red. Conversion is one-way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace AlteRio.Converters
{
    public class StateToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-string value skips the switch and returns gray below. A string such as
            // "Stopped" hits the default case and returns red.
            string serviceState = value as string;
            if (serviceState != null)
                switch (serviceState)
                {
                    case "Running":
                        return runningBrush;

                    case "?":
                        return noInfoBrush;

                    default:
                        return notRunningBrush;
                }

            return noInfoBrush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A two-way binding that writes back through this converter will throw.
            throw new NotImplementedException();
        }

        /// <summary>
        /// The brushes are static, so every binding shares the same three instances.
        /// </summary>
        private static SolidColorBrush noInfoBrush = new SolidColorBrush(Colors.Gray);
        private static SolidColorBrush runningBrush = new SolidColorBrush(Colors.Green);
        private static SolidColorBrush notRunningBrush = new SolidColorBrush(Colors.Red);


    }
}
