/*
 * Fails when the bound date-time is later than EndDateTime; an equal time passes, the reverse of
 * the end-time rule.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace Csbehere.Utils.Validators
{
    internal class TimeSmallerValidationRule : ValidationRule
    {
        public DateTime EndDateTime { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // A value that is not a boxed DateTime throws here instead of failing validation.
            DateTime dt = (DateTime)value;

            if (dt > EndDateTime)
                return new ValidationResult(false, "Počáteční čas musí být menší než koncový.");

            return new ValidationResult(true, null);
        }
    }
}
