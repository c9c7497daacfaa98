/*
 * Shows a report in a modal window after rendering it at A4 portrait size, and tells the caller
 * whether the dialog was accepted.
 */
using CSBeHereReports;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Ink;
using CSBeHereReports.Helpers;

namespace Csbehere.Reports
{
    /// <summary>
    /// Interaction logic for CancellableReportViewer.xaml
    /// </summary>
    public partial class CancellableReportViewer : Window
    {
        public CancellableReportViewer()
        {
            InitializeComponent();
        }

        public bool Execute(BHReportBase report)
        {           
            dv.Document = report.RenderDocument(PageSizeHelper.FromName(PageSizeName.A4Portrait));

            // ShowDialog returns a nullable bool, so this comparison turns both false and null
            // into false.
            return ShowDialog() == true; 
        }
    }
}
