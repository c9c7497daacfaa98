/*
 * Supplies the WPF view for a scheduled job; its JobMetadata attribute links this control to
 * EdookitDownloadPeopleJob and gives it a display name.
 */
using MilaLio.Scheduling;
using MilaLio.Scheduling.Jobs;
using ImportExportLib.Edookit;
using System.Windows.Controls;

namespace EdookitAddin
{
    [JobMetadata(DisplayName = "Edookit - import osob", JobType = typeof(EdookitDownloadPeopleJob))]
    public partial class EdookitImportPeopleJobV : UserControl
    {
        public EdookitImportPeopleJobV()
        {
            InitializeComponent();
        }
    }
}
