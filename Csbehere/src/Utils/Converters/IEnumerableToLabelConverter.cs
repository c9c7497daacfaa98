/*
 * Summarises a generic collection as one line of text. It joins a property of each item (named by
 * the parameter, "name" by default) and adds how many items were left out. A value that is not an
 * enumerable, or whose element type lacks that property, gives DependencyProperty.UnsetValue.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Csbehere.Utils.Converters
{
    class IEnumerableToLabelConverter : IValueConverter
    {
        internal int MaxEnumeratedEntries { get; set; } = 3;
        internal string EnumerableEmptyLabel { get; set; } = "<žádné záznamy>";
        internal string ItemNullLabel { get; set; } = "<null>";
        internal string ValueNullLabel { get; set; } = "";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is IEnumerable list))
                return DependencyProperty.UnsetValue;
            Type elementType = list.GetType().GetGenericArguments()[0];
            if (!(elementType.GetProperty(parameter as string ?? "name") is System.Reflection.PropertyInfo prop))
                return DependencyProperty.UnsetValue;

            int count = list.OfType<object>().Count();
            if (count == 0)
                return EnumerableEmptyLabel;
            // Exactly MaxEnumeratedEntries items are all shown; any more keep one slot free for
            // the count suffix. With the default of 3, three items show all three, and five items
            // show two and then "a 3 další".
            int takeCount = (count == MaxEnumeratedEntries) ? count : (count > MaxEnumeratedEntries) ? (MaxEnumeratedEntries - 1) : count;
            // Null items get ItemNullLabel, and a null property value gets ValueNullLabel, so the
            // joined list keeps one entry per item shown.
            string r = string.Join(", ", list.OfType<object>().Take(takeCount).Select(o => (o == null ? ItemNullLabel : (prop.GetValue(o)?.ToString() ?? ValueNullLabel))));
            if (count > takeCount)
            {
                r += $" a {count - takeCount} další";
                // Above four remaining, the suffix becomes "dalších": 5 remaining gives "a 5
                // dalších".
                if (count - takeCount > 4)
                    r += "ch";
            }
            return r;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotImplementedException();
    }
}
