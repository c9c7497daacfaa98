/*
 * List view for free-day blocks; after its XAML loads it creates FreeDayBlocksVM with the maingrid
 * data grid.
 */
using System.Windows.Controls;

namespace Csbehere.Modules.FreeDayBlocks
{
    /// <summary>
    /// Interaction logic for FreeDayBlocksV.xaml
    /// </summary>
    [FreeDayBlocksModuleInfo]
    public partial class FreeDayBlocksV : UserControl
    {
        public FreeDayBlocksV()
        {
            InitializeComponent();
            this.DataContext = new FreeDayBlocksVM(this.maingrid);
        }
    }
}
