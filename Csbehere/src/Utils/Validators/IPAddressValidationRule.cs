using System.Globalization;
using System.Linq;
using System.Windows.Controls;

namespace Csbehere.Utils.Validators
{
    internal class IPAddressValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // A null value throws on Split instead of returning a failed result.
            var ip = ((string)value).Split('.').ToList();
            if (ip.Count != 4)
                return new ValidationResult(false, "Musí mít 4 části");
            else
                if (ip.Any(i => (!byte.TryParse(i, out byte b))))
                return new ValidationResult(false, "Musí mít 4 části 0-255");
            else
                    return new ValidationResult(true, null);
        }
    }
}
