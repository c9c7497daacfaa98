/*
 * A WPF user control that its attribute links, under a display name, to the UploadOfflineDataJob
 * job type, and whose code only loads its XAML markup.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Csbehere;
using JalnoTro;
using System.Linq.Expressions;
using Quartz;
using MilaLio.Scheduling;
using MilaLio.Scheduling.Jobs;

namespace Csbehere.Modules.Scheduling.Jobs
{
    /// <summary>
    /// Interakční logika pro UploadOfflineDataJobV.xaml
    /// </summary>
    [JobMetadataAttribute(DisplayName = "Aktualizace DB řídících jednotek", JobType = typeof(UploadOfflineDataJob))]
    public partial class UploadOfflineDataJobV : UserControl
    {
        public UploadOfflineDataJobV()
        {
            // Builds the elements declared in the paired XAML, so named controls are usable only
            // after this call.
            InitializeComponent();
        }
    }
}
