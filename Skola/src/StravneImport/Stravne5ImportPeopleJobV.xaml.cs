/*
 * A WPF control tagged by JobMetadata with the job type Stravne5ImportPeopleJob and its display
 * name; it only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using MilaLio.Scheduling;
using MilaLio.Scheduling.Jobs;

namespace Skola.StravneImport
{
    /// <summary>
    /// Interaction logic for Stravne5ImportPeopleJobV.xaml
    /// </summary>
    [JobMetadata(JobType = typeof(Stravne5ImportPeopleJob), DisplayName = "Stravné 5 - import osob")]
    public partial class Stravne5ImportPeopleJobV : UserControl
    {
        public Stravne5ImportPeopleJobV()
        {
            InitializeComponent();
        }
    }
}
