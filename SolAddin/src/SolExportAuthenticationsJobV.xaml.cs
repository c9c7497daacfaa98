/*
 * WPF settings view for the scheduled SolExportAuthenticationsJob. JobMetadata links this control
 * to that job type under its display name, and the constructor only loads the XAML.
 */
using Lantavex.Base;
using MilaLio.Scheduling;
using System.Windows.Controls;
using Csbehere.Properties;
using Lantavex.UI.Generic;
using Lantavex.UI.Desktop;
using JalnoTro;
using MilaLio.Scheduling.Jobs;
using System.Windows;

namespace SolAddin
{
    [JobMetadata(DisplayName = "Škola online - export průchodů", JobType = typeof(SolExportAuthenticationsJob))]
    public partial class SolExportAuthenticationsJobV : UserControl
    {
        public SolExportAuthenticationsJobV()
        {
            InitializeComponent();
        }
    }
}
