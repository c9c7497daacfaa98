/*
 * Checks a shift window that is set through properties: StartTime must not be after EndTime, and
 * the span between them must reach Hours. The bound value itself is never read.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace Csbehere.Utils.Validators
{
    public class TimeDiffBiggerValidationRule : ValidationRule
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public decimal Hours { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (StartTime > EndTime)
                return new ValidationResult(false, "Počáteční čas směny nesmí být větší než čas koncový.");

            // Equal times give a zero span, which passes only when Hours is 0 or less.
            TimeSpan ts = EndTime - StartTime;
            // The Days, Hours and Minutes parts count and seconds are dropped: 25h30m
            // counts as 25.5.
            if (ts.Days * 24 + ts.Hours + ts.Minutes / 60M < Hours)
                return new ValidationResult(false, "Nejvyšší možný časový interval směny je příliš krátký.");
            
            return new ValidationResult(true, null);
        }
    }
}
