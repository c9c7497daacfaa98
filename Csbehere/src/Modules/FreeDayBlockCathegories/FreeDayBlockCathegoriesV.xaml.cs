/*
 * List view for free-day block categories; after its XAML loads it builds
 * FreeDayBlockCathegoriesVM around the maingrid data grid.
 */
using System.Windows.Controls;

namespace Csbehere.Modules.FreeDayBlockCathegories
{
    /// <summary>
    /// Interaction logic for FreeDayBlockCathegoriesV.xaml
    /// </summary>
    [FreeDayBlockCathegoriesModuleInfo]
    public partial class FreeDayBlockCathegoriesV : UserControl
    {
        public FreeDayBlockCathegoriesV()
        {
            InitializeComponent();
            this.DataContext = new FreeDayBlockCathegoriesVM(this.maingrid);
        }
    }
}
