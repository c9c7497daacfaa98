/*
 * A WPF control tagged by JobMetadata with the job type StravneImportPeopleJob and its display
 * name; it only loads its XAML layout.
 */
using MilaLio.Scheduling;
using MilaLio.Scheduling.Jobs;
using System.Windows;
using System.Windows.Controls;


namespace Skola.StravneImport
{
    /// <summary>
    /// Interaction logic for StravneImportPeopleJobV.xaml
    /// </summary>
    [JobMetadata(JobType = typeof(StravneImportPeopleJob), DisplayName = "Stravné 4 - import osob")]
    public partial class StravneImportPeopleJobV : UserControl
    {
        public StravneImportPeopleJobV()
        {
            InitializeComponent();
        }
    }
}
