/*
 * Checks that text parses as a number within Min and Max inclusive, and reports a parse error or a
 * range message otherwise.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace Csbehere.Utils.Validators
{
    /// <summary>
    /// Helper validation rule
    /// </summary>
    public class HoursRangeValidationRule : ValidationRule
    {
        public double Min { get; set; }
        public double Max { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            double val = 0;

            if (value == null)
                return new ValidationResult(false, "Nedefinovana hodnota.");

            try
            {
                // Empty text leaves val at 0, so it passes only when 0 lies in the range.
                // double.Parse uses the current culture rather than cultureInfo, and its error
                // message becomes the validation message.
                if (((string)value).Length > 0)
                    val = double.Parse((string)value);
            }
            catch (Exception e)
            {
                return new ValidationResult(false, e.Message);
            }

            if ((val < Min) || (val > Max))
            {
                return new ValidationResult(false, "Prosím zadejte číslo v rozmezí: " + Min.ToString() + " - " + Max.ToString() + ".");
            }

            return new ValidationResult(true, null);
        }
    }
}
