using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace Csbehere.Modules.Controllers
{
    /// <summary>
    /// A controller's restarts in the last 24 hours from its id and ControllersVM.ResetsLast24;
    /// a controller without an entry has none.
    /// </summary>
    class ResetsLast24Converter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) =>
            (values[1] is Dictionary<int, int> resets && values[0] is int id && resets.TryGetValue(id, out int n) ? n : 0).ToString();

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
