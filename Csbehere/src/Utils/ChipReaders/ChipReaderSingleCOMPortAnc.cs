using JalnoTro;
using System;
using System.IO.Ports;

namespace Csbehere.Utils.ChipReaders
{
    /// <summary>
    /// Base for readers on a single serial port; subclasses must create sp before HardwareReady or
    /// Dispose are called.
    /// </summary>
    class ChipReaderSingleCOMPortAnc : ChipReaderAnc, IDisposable
    {
        protected SerialPort sp;

        public event Func<KeyTechId, byte[], bool> ChipRead;
        public event Action<string> ErrorOccured;


        protected bool CallChipRead(KeyTechId keytechid, byte[] chipnumber)
        {
            // Returns false when nobody handles the event.
            return ChipRead?.Invoke(keytechid, chipnumber) ?? false;
        }

        protected void CallError(string msg)
        {
            ErrorOccured?.Invoke(msg);
        }

        public bool HardwareReady(out string msg)
        {
            try
            {
                // Opening here makes HardwareReady leave the port open on success, so calling it
                // again fails because the port is already open.
                sp.Open();
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return false;
            }
            msg = "";
            return true;
        }



        public void Dispose()
        {
            if (!disposing)
            {
                // Set before closing, so a read loop that fails on the closed port sees it and
                // stops; it also stops any OpenPortIfNotDisposing loop still running.
                disposing = true;
                if (sp.IsOpen)
                    sp.Close();
            }
        }
    }
}
