using System.Collections.Generic;
using System.IO.Ports;
using System.Threading.Tasks;
using System.Windows;
using Csbehere.Arduino;

namespace Csbehere.Modules.Controllers
{
    /// <summary>
    /// Asks for the serial port a new controller is plugged into and talks to it there.
    /// </summary>
    public partial class IdentifyNewController : Window
    {
        public string[] Ports { get; } = SerialPort.GetPortNames();
        public string SelectedPort { get; set; }

        public IdentifyNewController()
        {
            this.Owner = Application.Current.MainWindow;
            InitializeComponent();
            DataContext = this;
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedPort != null)
                DialogResult = true;
        }

        ArduinoInteractor Interactor => new ArduinoInteractor(SelectedPort);

        public async Task<byte> GetVersion(int timeout)
        {
            byte[] reply = await Interactor.Request(ArduinoInteractor.GET_VERSION, null, timeout);
            if (reply.Length != 1) throw new ArduinoReadException(reply);
            return reply[0];
        }

        public Task<byte[]> GetSerial() => Interactor.Request(ArduinoInteractor.GET_SERIAL, null);

        /// <summary>
        /// The firmware version selects the layout of the block.
        /// </summary>
        public async Task<PubData> GetPubData(byte version) =>
            PubData.FromBytes(await Interactor.Request(ArduinoInteractor.GET_PUBEEPROM, null), version);

        public Task SetPubData(PubData data, byte version) => Interactor.Request(ArduinoInteractor.SET_PUBEEPROM, data.ToBytes());

        /// <summary>
        /// Hands the controller a message as if it had come over UDP.
        /// </summary>
        public Task SendUDP(byte func, IEnumerable<byte> payload) => Interactor.Request(func, payload);
    }
}
