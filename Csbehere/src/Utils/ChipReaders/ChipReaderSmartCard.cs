/*
 * Watches the PC/SC smart-card readers and, when a card is put in, asks that reader for data and
 * reports it through ChipRead, or reports a failure through ErrorOccured. HardwareReady must run
 * before StartReading, because it fills the reader list that the monitor is started with. The
 * context and the monitor are created with the object and are freed together in Dispose.
 */
using JalnoTro;
using System;
using System.Linq;
using PCSC;
using PCSC.Monitoring;

namespace Csbehere.Utils.ChipReaders
{
    class ChipReaderSmartCard : IChipReader, IDisposable
    {

        public ChipReaderSmartCard()
        {
            mon.CardInserted += Mon_CardInserted;
        }

        PCSC.ISCardContext context = PCSC.ContextFactory.Instance.Establish(SCardScope.System);
        PCSC.Monitoring.ISCardMonitor mon = PCSC.Monitoring.MonitorFactory.Instance.Create(SCardScope.System);
        string[] readers;
        public event Func<KeyTechId, byte[], bool> ChipRead;
        public event Action<string> ErrorOccured;


        public bool HardwareReady(out string msg)
        {
            readers = context.GetReaders();
            if (readers.Any())
            {
                msg = null;
                return true;
            }
            else
            {
                msg = "Nebyla nalezena čtečka";
                return false;
            }
        }

        public void StartReading()
        {
            mon.Start(readers);
        }


        private void Mon_CardInserted(object sender, CardStatusEventArgs e)
        {
            try
            {
                // Bytes the reader does not write stay zero, and the trimming below depends on
                // that.
                var ba = new byte[300];
                using (var rfidReader = context.ConnectReader(e.ReaderName, SCardShareMode.Shared, SCardProtocol.Any))
                {
                    rfidReader.Transmit(
                        new byte[] { 0xFF, 0xCA, 0x00, 0x00, 0x00 }, // Get Data
                        ba);
                }
                // The answer ends with the status bytes. Reversed and stripped of zeros, a buffer
                // 04 A1 B2 90 00 00… becomes 90 B2 A1 04, so a success leaves 0x90 first.
                var a = ba.Reverse().SkipWhile(b => b == 0).ToList();
                if (!a.Any() || a.First() != 0x90) // not reading success
                {
                    ErrorOccured?.Invoke("Reading failed!");
                }
                else
                {
                    // The data bytes are passed in reverse order (B2 A1 04 in the example above),
                    // and whatever ChipRead returns is ignored.
                    ChipRead?.Invoke(KeyTechId.MifareUltralight, a.Skip(1).ToArray());
                }
            }
            catch (Exception ex)
            {
                // Connection and transmit failures are reported as errors and are not thrown out
                // of the monitor's event handler.
                ErrorOccured?.Invoke(ex.Message);
            }
        }


        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// Only the first call frees the context and the monitor. Later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    context.Dispose();
                    mon.Dispose();
                }
                disposedValue = true;
            }
        }
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
