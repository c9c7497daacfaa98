/*
 * Renders a report on A4 portrait pages and shows it in a DocumentViewer window titled with the
 * report title. ShowDialog blocks until the window closes and returns its dialog result, while
 * Show opens the window and returns at once.
 */
using System.Windows;
using System.Windows.Controls;
using CSBeHereReports.Helpers;

namespace CSBeHereReports {
    public static class ReportViewDialog {
        public static bool? ShowDialog(BHReportBase report) {
            var doc = report.RenderDocument(PageSizeHelper.FromName(PageSizeName.A4Portrait));
            var window = new Window {
                Title = report?.Title,
                Content = new DocumentViewer { Document = doc }
            };
            return window.ShowDialog();
        }
        public static void Show(BHReportBase report) {
            var doc = report.RenderDocument(PageSizeHelper.FromName(PageSizeName.A4Portrait));
            var window = new Window {
                Title = report?.Title,
                Content = new DocumentViewer { Document = doc }
            };
            window.Show();
        }
    }
}
