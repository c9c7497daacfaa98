/*
 * Supplies the WPF view for a scheduled job; its JobMetadata attribute links this control to the
 * EdookitExportAuthenticationsJob type and gives it its display name.
 */
using MilaLio.Scheduling;
using MilaLio.Scheduling.Jobs;
using ImportExportLib.Edookit;
using System.Windows;
using System.Windows.Controls;

namespace EdookitAddin
{
    [JobMetadata(DisplayName = "Edookit - export průchodů", JobType = typeof(EdookitExportAuthenticationsJob))]
    public partial class EdookitExportAuthenticationsJobV : UserControl
    {
        public EdookitExportAuthenticationsJobV()
        {
            InitializeComponent();
        }
    }
}
