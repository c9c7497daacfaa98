using System.Windows.Controls;
using CSBeHereEduPage;
using MilaLio.Scheduling;

namespace EduPageAddin
{
    /// <summary>
    /// Edit view of the scheduled EduPage people import; the job takes its settings from EduPageSettings.
    /// </summary>
    [JobMetadata(DisplayName = "EduPage - import osob", JobType = typeof(EduPageDownloadPeopleJob))]
    public partial class EduPageDownloadPeopleJobV : UserControl
    {
        public EduPageDownloadPeopleJobV()
        {
            InitializeComponent();
        }
    }
}
