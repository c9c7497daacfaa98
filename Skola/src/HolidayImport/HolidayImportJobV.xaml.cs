/*
 * A WPF control tagged by JobMetadata with the job type MIVEZOHolidayImportJob and its CZ display
 * name; it only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using MilaLio.Scheduling;
using CSBeHereStravne;


namespace Skola.HolidayImport
{
    /// <summary>
    /// Interaction logic for HolidayImportJobV.xaml
    /// </summary>
    [JobMetadata(JobType = typeof(MIVEZOHolidayImportJob), DisplayName = "Import svátků/prázdnin CZ")]
    public partial class HolidayImportJobV : UserControl
    {
        public HolidayImportJobV()
        {
            InitializeComponent();
        }
    }
}
