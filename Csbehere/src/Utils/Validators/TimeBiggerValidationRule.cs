/*
 * Fails when the bound date-time is earlier than StartDateTime; an equal time passes.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace Csbehere.Utils.Validators
{
    internal class TimeBiggerValidationRule : ValidationRule
    {
        public DateTime StartDateTime { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // A value that is not a boxed DateTime throws here instead of failing validation.
            DateTime dt = (DateTime)value;

            if (dt < StartDateTime)
                return new ValidationResult(false, "Koncový čas musí být větší než počáteční.");

            return new ValidationResult(true, null);
        }
    }
}
