/*
 * Editor control for a single free-day block; it only loads its XAML.
 */
using System.Windows.Controls;
using Lantavex.UI.Desktop;

namespace Csbehere.Modules.FreeDayBlocks
{
    /// <summary>
    /// Interaction logic for FreeDayBlockV.xaml
    /// </summary>
    public partial class FreeDayBlockV : UserControlBase
    {
        public FreeDayBlockV()
        {
            InitializeComponent();
        }
    }
}
