using Lantavex.UI.Desktop;

namespace Csbehere.Modules.AuthentDevices
{
    public partial class AuthentDeviceV : UserControlBase
    {
        /// <summary>
        /// Detail view for one device.
        /// </summary>
        public AuthentDeviceV()
        {
            InitializeComponent();
        }
    }
}
