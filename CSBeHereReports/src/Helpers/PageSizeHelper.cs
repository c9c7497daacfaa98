/*
 * Converts millimetres to 96-DPI device-independent units and maps named page sizes to those
 * units. For example, 210 mm gives 210 × 0.0393701 × 96 ≈ 793.7, so A4 portrait is about 793.7 ×
 * 1122.5. FromName throws for any name missing from the table.
 */
using System.Collections.Generic;
using System.Windows;

namespace CSBeHereReports.Helpers {
    public enum PageSizeName { 
        A4Portrait,
        A4Landscape,
        A4 = A4Portrait,
    }
    public static class PageSizeHelper {
        public const int DPI = 96;
        public const double InchPerMM = 0.0393701;
        public static double MmToDots(double mm) => mm * InchPerMM * DPI;

        private static readonly Dictionary<PageSizeName, Size> _pageSizes;
        static PageSizeHelper() {
            _pageSizes = new Dictionary<PageSizeName, Size> {
                [PageSizeName.A4Portrait] = FromMm(210, 297),
                [PageSizeName.A4Landscape] = FromMm(297, 210),
            };
        }
        public static Size FromMm(double width, double height) {
            return new Size(MmToDots(width), MmToDots(height));
        }
        public static Size FromName(PageSizeName name) {
            return _pageSizes[name];
        }
    }
}
