using System.Windows.Controls;
using CSBeHereEduPage;
using MilaLio.Scheduling;

namespace EduPageAddin
{
    /// <summary>
    /// Edit view of the scheduled EduPage passage export; the job takes its settings from EduPageSettings.
    /// </summary>
    [JobMetadata(DisplayName = "EduPage - export průchodů", JobType = typeof(EduPageExportAuthenticationsJob))]
    public partial class EduPageExportAuthenticationsJobV : UserControl
    {
        public EduPageExportAuthenticationsJobV()
        {
            InitializeComponent();
        }
    }
}
