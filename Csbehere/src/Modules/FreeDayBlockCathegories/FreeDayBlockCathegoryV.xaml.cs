/*
 * Editor control for a single free-day block category.
 */
using Lantavex.UI.Desktop;

namespace Csbehere.Modules.FreeDayBlockCathegories
{
    public partial class FreeDayBlockCathegoryV : UserControlBase
    {
        public FreeDayBlockCathegoryV()
        {
            InitializeComponent();
        }
    }
}
