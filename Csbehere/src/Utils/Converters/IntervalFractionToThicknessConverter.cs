/*
 * Computes left and right margins that place interval a within the span of interval b, scaled to
 * the available width c. Each margin is the part of b outside a, as a fraction of b's length. A
 * first value that is not an Interval gives zero thickness, and any other bad input throws.
 */
using MilaLio.Data;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Csbehere.Utils.Converters
{
    class IntervalFractionToThicknessConverter : IMultiValueConverter
    {
        public static readonly double MinWidth = 10;
        private const double _verticalMargin = 0;
        static Thickness noThickness = new Thickness(0);
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length == 3)
                if (values[0] is Interval a && values[1] is Interval b && values[2] is double c)
                {
                    // Example: b is 8:00–16:00, a is 10:00–12:00 and c is 400. Then lm = 400*2/8 =
                    // 100, rm = 400*4/8 = 200, and w = 100. Negative offsets are clamped to 0.
                    double lm = c * Math.Max((a.From - b.From).TotalSeconds / b.Length.TotalSeconds, 0);
                    double rm = c * Math.Max((b.To - a.To).TotalSeconds / b.Length.TotalSeconds, 0);
                    double w = c - (lm + rm);
                    // Pokud překrytí je vetší než aktuální interval, který ho překrývá, pak se v průsečíku nic nezobrazí
                    if (w < 0)
                    {
                        // Puts the whole width into the right margin, so nothing is drawn.
                        lm = 0;
                        rm = c;
                    }
                    else
                    {
                        // A visible part narrower than MinWidth is widened to MinWidth by cutting
                        // each margin by half the shortfall. For example, w = 4 takes 3 off each
                        // margin, and a margin can then go below zero.
                        if (w < MinWidth)
                        {
                            lm += (w - MinWidth) / 2;
                            rm += (w - MinWidth) / 2;
                        }
                    }
                    return new Thickness(lm, _verticalMargin, rm, _verticalMargin);
                }
                else
                {
                    // Two Intervals with a non-double width, or a count of values other than
                    // three, fall through to the exception.
                    if (values[0] is Interval == false)
                        return noThickness;
                }
            throw new InvalidOperationException("Incorrect input for IntervalFractionToThicknessConverter");
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }
}
