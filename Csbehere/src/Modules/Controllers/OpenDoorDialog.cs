using System.Windows;
using System.Windows.Controls;

namespace Csbehere.Modules.Controllers
{
    /// <summary>
    /// Interaction logic for OpenDoorDialog.xaml
    /// </summary>
    public partial class OpenDoorDialog : Window
    {
        /// <summary>
        /// Held in milliseconds, so the default is two seconds.
        /// </summary>
        private ushort _openFor = 2000;
        public ushort OpenFor
        {
            get
            {
                return _openFor;
            }
            set
            {
                // The setter takes seconds but the getter returns milliseconds, so setting 5 makes
                // OpenFor read back 5000. The open command carries at most 65535 ms, so the
                // five-minute preset opens for that long instead of wrapping round to 37 s.
                _openFor = (ushort)System.Math.Min(value * 1000, ushort.MaxValue);
            }
        }

        /// <summary>
        /// Preset durations in seconds, shared by every dialog.
        /// </summary>
        private static ushort[] _options = { 1, 2, 5, 10, 60, 5 * 60 };
        public ushort[] Options
        {
            get { return _options; }
        }

        public OpenDoorDialog()
        {
            InitializeComponent();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
