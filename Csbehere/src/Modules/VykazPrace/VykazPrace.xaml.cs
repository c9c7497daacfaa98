/*
 * Registers the work-report module and shows an embedded report. The constructor loads the report
 * definition from resource bytes into the viewer, and the Show button passes the viewer and the
 * row source to a month-report view model.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Csbehere.SpecificControls;

namespace Csbehere.Modules.VykazPrace
{
    class VykazPraceModuleInfo : Lantavex.UI.Desktop.ModuleInfoAttribute
    {
        public VykazPraceModuleInfo() : base("WorkList", TreePositions.Vyhodnoceni.Vykazy, Properties.Labels.VykazPrace, AccessLevelNames.Simple, null) { }
    }

    /// <summary>
    /// Interaction logic for VykazPrace.xaml
    /// </summary>
    [VykazPraceModuleInfo]
    public partial class VykazPrace : UserControl
    {
        public VykazPrace()
        {
            InitializeComponent();

            _reportViewer.LocalReport.DisplayName = Properties.Labels.VykazPrace;
            _reportViewer.LocalReport.LoadReportDefinition(new MemoryStream(Properties.Resources.VykazPrace));
            DataContext = new MonthReportVM();
        }

        /// <summary>
        /// Casts DataContext to MonthReportVM, so the data context set in the constructor must stay
        /// of that type.
        /// </summary>
        private void Show_Click(object sender, RoutedEventArgs e)
        {
            ((MonthReportVM)DataContext).Show(_reportViewer, true, VykazPraceReport.Rows);
        }
    }
}
