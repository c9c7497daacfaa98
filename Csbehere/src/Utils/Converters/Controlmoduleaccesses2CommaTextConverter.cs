/*
 * Lists a role's module access as comma-separated names. Each control name in rolecontrolaccesses
 * is looked up in the ModuleSubItems of the module found by name in Modules.Modules.Items.
 */
using JalnoTro;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Csbehere.Utils.Converters
{
    class Controlmoduleaccesses2CommaTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string mn = ((rolemoduleaccess)value).modulename;
            var rca = ((rolemoduleaccess)value).rolecontrolaccesses;
            var rsi = Modules.Modules.Items[mn].ModuleSubItems;
            // A module without sub-items must have no control accesses. In that case the result is
            // null; if accesses are present, the converter throws.
            if (rsi != null)
                return string.Join(", ", rca.Select(r => rsi[r.controlname]));
            else
                if (rca.Any())
                throw new InvalidOperationException("Controlnames is not empty");
            else
                return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }
}
