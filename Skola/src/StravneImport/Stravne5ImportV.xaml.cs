using System.Windows.Controls;

namespace Skola.StravneImport
{
    /// <summary>
    /// Settings and manual people import of the Stravné 5 canteen system.
    /// </summary>
    [Stravne5ImportModuleInfo]
    public partial class Stravne5ImportV : UserControl
    {
        public Stravne5ImportV()
        {
            InitializeComponent();
            DataContext = new Stravne5ImportVM();
        }
    }
}
