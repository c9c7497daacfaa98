/*
 * Reads frames that a serial reader sends on its own and passes the sector data they carry on as
 * Mifare chip numbers. StartReading waits without a time limit for a first byte, then collects
 * further bytes until none comes for 100 ms. The timeout closes the stream, and the read that then
 * fails marks the end of the frame. ProcessBuffer checks the frame and raises the chip number
 * through CallChipRead, and a true result ends the loop. Because the timeout leaves the port
 * closed, it is reopened before the next frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Csbehere.Utils.ChipReaders
{
  class ChipReaderMIVEZOMifare : ChipReaderSingleCOMPortAnc, IChipReader
  {

    public ChipReaderMIVEZOMifare(string portname)
    {
      sp = new System.IO.Ports.SerialPort(portname) {
        Parity = System.IO.Ports.Parity.Even,
      };
    }

    bool ProcessBuffer(List<byte> total)
    {
      // The XOR over every byte, checksum included, must be zero.
      if (total.Aggregate((a, b) => (byte)(a ^ b)) != 0)
      {
        CallError("Neplatný kontrolní součet");
        return false;
      }

      // defined specificaly for this..
      byte[] GetBinaryFromHexString(string s)
      {
        return Enumerable.Range(0, s.Length)
          .Where(x => x % 2 == 0)
          .Select(x => Convert.ToByte(s.Substring(x, 2), 16))
          .ToArray();
      }

      // http://www.visnet.pl/pliki/visnet_-_mifare.pdf
      if (total.Count < 10)
      {
        CallError("Příliš krátká zpráva");
        return false;
      }
      if (total[total.Count - 2] != 3)
      {
        CallError("Chybný konec zprávy");
        return false;
      }

      // These are the eight bytes just before the last two; in a 12-byte frame, indices 2 to 9.
      // They are ASCII hex digits that decode to 4 bytes.
      byte[] SectorData = total.GetRange(total.Count - 3 - 7, 8).ToArray();
      string SectorDataHex = Encoding.ASCII.GetString(SectorData);
      byte[] SectorDataBin;
      try
      {
        SectorDataBin = GetBinaryFromHexString(SectorDataHex);
      }
      catch (Exception)
      {
        CallError("Neplatná data čipu " + SectorDataHex);
        return false;
      }
      return CallChipRead(JalnoTro.KeyTechId.MifareMIVEZO, SectorDataBin);
    }
    public async void StartReading()
    {
      while (!disposing)
      {
        List<byte> total = new List<byte>();
        byte[] buffer = new byte[1];
        try
        {
          await sp.BaseStream.ReadAsync(buffer, 0, 1);
        }
        catch (Exception ex)
        {
          if (!disposing)
            CallError(ex.Message);
          break;
        }
        total.Add(buffer[0]);
        using (System.Threading.CancellationTokenSource cts = new System.Threading.CancellationTokenSource())
        {
          cts.Token.Register(() => sp.BaseStream.Close());
          try
          {
            while (true)
            {
              // The timer is rearmed on every byte, so the 100 ms limit counts from the last byte
              // received.
              cts.CancelAfter(100);
              await sp.BaseStream.ReadAsync(buffer, 0, 1, cts.Token);
              total.Add(buffer[0]);
            }
          }
          catch (Exception)
          {
            if (ProcessBuffer(total))
              break;
            if (!sp.IsOpen)
            {
              try
              {
                await OpenPortIfNotDisposing(sp);
              }
              catch (Exception ex)
              {
                CallError(ex.Message);
                break;
              }
            }
          }
        }
      }
    }
  }
}
