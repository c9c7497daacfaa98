/*
 * Joins the items of any enumerable binding value into one string, and can first pass each item
 * through ItemConverter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Data;

namespace Csbehere.Utils.Converters
{
    class StringJoinConverter : IValueConverter
    {

        /// <summary>
        /// Each item is converted with ItemConverterParameter, not with the binding's own
        /// parameter.
        /// </summary>
        public IValueConverter ItemConverter { get; set; }
        public object ItemConverterParameter { get; set; }


        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            IEnumerable<object> res = ((IEnumerable)value).Cast<object>().Select(o => o);
            if (ItemConverter != null)
                res = res.Select(o => ItemConverter.Convert(o, targetType, ItemConverterParameter, culture));
            // A binding parameter, when present, must be a string and is used as the separator.
            // Without one, ", " is used.
            return string.Join(parameter == null ? ", " : (string)parameter, res);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
