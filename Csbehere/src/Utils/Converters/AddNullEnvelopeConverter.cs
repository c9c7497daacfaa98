/*
 * Turns a generic collection into a sequence that starts with an empty entry, so a bound list can
 * offer "no value" as a choice. Each item is wrapped in an Envelope, with a label read by
 * reflection from the property named by the converter parameter ("name" by default).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Csbehere.Utils.Converters
{
    public class AddNullEnvelopeConverter : IValueConverter
    {
        private class Envelope
        {
            public object Value { get; set; }
            public object Label { get; set; }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return null;

            // Reads the first generic argument of the runtime type, so a non-generic value fails
            // here before the label property is looked up.
            Type t = value.GetType().GetGenericArguments()[0];
            if (!(t?.GetProperty(parameter as string ?? "name") is System.Reflection.PropertyInfo pi))
                throw new ApplicationException("Unexpected converter arguments: not a generic collection/incorrect label property");
            return new[] { new Envelope() { Value = null, Label = "<nevyplněno>" } }
                   .Concat(from o in (IEnumerable<object>)value
                           select new Envelope() { Value = o, Label = pi.GetValue(o) });
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }
}
