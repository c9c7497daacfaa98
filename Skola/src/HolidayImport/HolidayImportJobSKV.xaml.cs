/*
 * A WPF control tagged by JobMetadata with the job type MIVEZOHolidayImportJobSK and its display
 * name; it only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using CSBeHereStravne;
using MilaLio.Scheduling;


namespace Skola.HolidayImport
{
    /// <summary>
    /// Interaction logic for HolidayImportJobSKV.xaml
    /// </summary>
    [JobMetadata(JobType = typeof(MIVEZOHolidayImportJobSK), DisplayName = "Import svátků/prázdnin SK")]
    public partial class HolidayImportJobSKV : UserControl
    {
        public HolidayImportJobSKV()
        {
            InitializeComponent();
        }
    }
}
