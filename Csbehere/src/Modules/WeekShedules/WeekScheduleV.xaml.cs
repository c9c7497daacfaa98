/*
 * Code-behind for a single week schedule view; the constructor only loads the XAML-defined layout.
 */
using Lantavex.Base;
using Lantavex.UI.Desktop;
using JalnoTro;
using DataGridExtensions;

using System.Runtime.ConstrainedExecution;
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.Modules.WeekShedules
{
    /// <summary>
    /// Interaction logic for WeekScheduleV.xaml
    /// </summary>
    public partial class WeekScheduleV : UserControlBase
    {
        public WeekScheduleV()
        {
            InitializeComponent();
        }
    }
}
