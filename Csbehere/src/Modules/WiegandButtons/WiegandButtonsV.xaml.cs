using System.Windows.Controls;
using Lantavex.UI.Desktop;

namespace Csbehere.Modules.WiegandButtons
{
    /// <summary>
    /// Registers the keypad buttons (button to activity and area) under the environment branch.
    /// </summary>
    class WiegandButtonsModuleInfo : ModuleInfoAttribute
    {
        public WiegandButtonsModuleInfo()
            : base("WiegandButtons", TreePositions.BazovaData.Prostredi, "Wiegand tlačítka", AccessLevelNames.FullAndReadOnly)
        {
        }
    }

    [WiegandButtonsModuleInfo]
    public partial class WiegandButtonsV : UserControl
    {
        public WiegandButtonsV()
        {
            InitializeComponent();
            DataContext = new WiegandButtonsVM();
        }
    }
}
