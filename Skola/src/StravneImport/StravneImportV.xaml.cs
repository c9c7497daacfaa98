using System.Windows.Controls;

namespace Skola.StravneImport
{
    /// <summary>
    /// Settings and manual people import of the Stravné 4 canteen system.
    /// </summary>
    [StravneImportModuleInfo]
    public partial class StravneImportV : UserControl
    {
        public StravneImportV()
        {
            InitializeComponent();
            DataContext = new StravneImportVM();
        }
    }
}
