/*
 * Reads chip identifiers from PC/SC smart card readers. HardwareReady lists the system's readers
 * and stores them, and StartReading hands that list to the card monitor, so HardwareReady has to
 * run first. Each inserted card raises Mon_CardInserted, which asks the card for its UID and
 * passes it on through ChipRead. Failures go to ErrorOccured.
 */
using PCSC;
using PCSC.Monitoring;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csbehere.Utils.ChipReaders
{

  class ChipReaderSmartCard : IChipReader, IDisposable
  {
    public event Func<JalnoTro.KeyTechId, byte[], bool> ChipRead;
    public event Action<string> ErrorOccured;

    private PCSC.ISCardContext context = ContextFactory.Instance.Establish(PCSC.SCardScope.System);
    private PCSC.Monitoring.ISCardMonitor mon = MonitorFactory.Instance.Create(PCSC.SCardScope.System);
    private string[] readers;

    public ChipReaderSmartCard()
    {
      mon.CardInserted += Mon_CardInserted;
    }
    public bool HardwareReady(out string msg)
    {
      readers = context.GetReaders();
      if (readers.Any())
      {
        msg = null;
        return true;
      }
      msg = "Nebyla nalezena čtečka";
      return false;
    }
    public void StartReading()
    {
      mon.Start(readers);
    }

    private void Mon_CardInserted(object sender, CardStatusEventArgs e)
    {
      try
      {
        byte[] responseCode = new byte[300];
        using (var cr = context.ConnectReader(e.ReaderName, SCardShareMode.Shared, SCardProtocol.Any))
          cr.Transmit(new byte[] { 0xFF, 0xCA, 0x00, 0x00, 0x00 }, responseCode);
        // Reversed and stripped of trailing zeros, a successful reply starts with 0x90. The bytes
        // after it are the UID in reverse order, and ChipRead's result is ignored.
        List<byte> backcut = responseCode.Reverse().SkipWhile(b => b == 0).ToList();
        if (!backcut.Any() || (backcut.First() != 0x90))
        {
          ErrorOccured?.Invoke("Reading failed!");
          return;
        }
        _ = ChipRead?.Invoke(JalnoTro.KeyTechId.Mifare4bytes, backcut.Skip(1).ToArray());
        return;
      }
      catch (Exception ex)
      {
        ErrorOccured?.Invoke(ex.Message);
      }
    }

    #region IDisposable Support
    private bool disposedValue;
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
