/*
 * Registers a user control as a module through a custom attribute that supplies an identifier, a
 * tree position, a label and an access level. The control loads an embedded report definition into
 * its report viewer and leaves showing the report to a MonthReportVM kept as its data context.
 */
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;
using Csbehere.Modules;
using Csbehere.Modules.WeekShedules;
using Csbehere.Properties;
using Csbehere.SpecificControls;
using Csbehere.Modules.VykazPrace;

namespace Csbehere.Modules.VykazPraceKum
{
    class VykazPraceKumModuleInfo : ModuleInfoAttribute
    {
        public VykazPraceKumModuleInfo()
            : base("WorkListCumm", TreePositions.Vyhodnoceni.Vykazy, Labels.VykazPraceKumulativni, AccessLevelNames.Simple)
        {
        }
    }

    [VykazPraceKumModuleInfo]
    public partial class VykazPraceKum : System.Windows.Controls.UserControl
    {
        public VykazPraceKum()
        {
            InitializeComponent();

            // The display name and report definition are set here so they are already in place
            // when the Show button renders the report.
            _reportViewer.LocalReport.DisplayName = Labels.VykazPraceKumulativni;
            // The report definition is stored as resource bytes, so it is wrapped in a
            // MemoryStream for LoadReportDefinition.
            _reportViewer.LocalReport.LoadReportDefinition(new System.IO.MemoryStream(Properties.Resources.VykazPraceKum));
            DataContext = new MonthReportVM();
        }

        /// <summary>
        /// The cast relies on the constructor having set DataContext to a MonthReportVM; the viewer
        /// and a per-activity summing mode are passed to Show.
        /// </summary>
        private void Show_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ((MonthReportVM)DataContext).Show(_reportViewer, true, VykazPraceReport.SumPerActivity);
        }
    }
}
