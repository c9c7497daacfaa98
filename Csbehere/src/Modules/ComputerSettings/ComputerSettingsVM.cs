/*
 * View model that loads this computer's settings record once, through the inherited database
 * context, and lists the serial port names currently present.
 */
using Lantavex.UI.Desktop;
using JalnoTro;
using CSBeHereEFPlus;

namespace Csbehere.Modules.ComputerSettings
{
    class ComputerSettingsVM : DBBasedVM
    {
        public override string TabTitle => "Nastavení počítače";
        public computersetting mysettings { get; }
        public ComputerSettingsVM()
        {
            mysettings = dbctx.GetMyComputerSettings();
        }
        public string[] ComPorts => System.IO.Ports.SerialPort.GetPortNames();

    }
}
