using Lantavex.UI.Desktop;

namespace Csbehere.Modules.DoorTesting
{
    /// <summary>
    /// Interaction logic for DoorTestingV.xaml
    /// </summary>
    public partial class DoorTestingV : UserModule
    {
        /// <summary>
        /// Code-behind for the door-test module.
        /// </summary>
        public DoorTestingV()
        {
            InitializeComponent();
        }
    }
}
