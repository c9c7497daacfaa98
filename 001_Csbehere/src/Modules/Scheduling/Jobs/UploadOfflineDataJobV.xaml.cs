using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Csbehere.Modules.Services;
using JalnoTro.Models;
using JalnoTro.ViewModels;
using CalteTo.BL.Scheduling;
using CSGenericUI.CommonUtils;
using Csbehere;
using JalnoTro;
using JalnoTro.Cache;
using Csbehere.dialogs;
using CSGenericUI.CommonControls.Abstracts;
using CSDesktopUI.WindowsCommunication;
using System.Linq.Expressions;
using Quartz;
using CalteTo.BL.Communication;
using CSDesktopUI.CommonControls;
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
        /// <summary>
        /// The editor has no settings of its own; the control exists so the attribute above can
        /// register it as the view for UploadOfflineDataJob under its display name.
        /// </summary>
        public UploadOfflineDataJobV()
        {
            // Loads the XAML, which declares an empty control.
            InitializeComponent();
        }
    }
}
