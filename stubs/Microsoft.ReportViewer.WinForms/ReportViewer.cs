// Stand-in for the WinForms ReportViewer: shows the report's name and its data sources with their row counts.
using System.Collections;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public class ReportViewer : UserControl
    {
        private readonly Label _label = new Label { Dock = DockStyle.Fill };

        public ReportViewer() { Controls.Add(_label); }

        public LocalReport LocalReport { get; } = new LocalReport();

        public void RefreshReport()
        {
            _label.Text = LocalReport.DisplayName + "\r\n" + string.Join("\r\n", LocalReport.DataSources.Select(ds =>
                ds.Name + ": " + ((ds.Value as IEnumerable)?.Cast<object>().Count() ?? 0)));
        }
    }
}
