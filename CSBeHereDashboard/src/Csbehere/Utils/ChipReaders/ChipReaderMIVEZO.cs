/*
 * Polls a reader on a serial port with a framed request and turns its replies into HID chip
 * numbers. StartReading loops until disposal. On each pass it clears the input buffer, sends
 * function 0x04 through callfunction, waits for a reply and hands it to ReadAndDecode.
 * ReadAndDecode finds the start byte, collects one frame by its length byte, and checks the
 * checksum, function and address. A non-zero four-byte number is raised through CallChipRead, and
 * a true result ends the loop. Errors go to CallError and the loop polls again. The port is opened
 * by HardwareReady in the base class; StartReading does not open it.
 */
using Lantavex.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Csbehere.Utils.ChipReaders
{
  class ChipReaderMIVEZO : ChipReaderSingleCOMPortAnc, IChipReader
  {

    const byte StartOfData = 197;
    const byte RS485Addr = 240;
    const byte maxwaitfornextbyte = 10; // ms
    const byte maxwaitforfirstbyte = 100; // ms

    public ChipReaderMIVEZO(string portname)
    {
      sp = new System.IO.Ports.SerialPort(portname) {
        Parity = System.IO.Ports.Parity.Even,
      };
    }
    /// <summary>
    /// Checks BytesToRead with a 1 ms delay between checks, at most maxmillis times. It returns
    /// false if the port closed or nothing arrived.
    /// </summary>
    async Task<bool> WaitForData(int maxmillis)
    {
      while (sp.IsOpen && (maxmillis-- > 0) && (sp.BytesToRead == 0))
        await System.Threading.Tasks.Task.Delay(1);
      return sp.IsOpen && (sp.BytesToRead > 0);
    }

    private async Task<byte[]> ReadAndDecode(byte Fce, int maxattempts = 3)
    {
      List<string> errors = new List<string>();
      while (maxattempts-- > 0)
      {
        byte IncomingByte = 0;
        // Bytes before the start byte are skipped, and each byte must arrive within
        // maxwaitfornextbyte. A gap here or inside the frame ends the read with an exception
        // instead of using another attempt.
        while ((IncomingByte != StartOfData) && await WaitForData(maxwaitfornextbyte))
          IncomingByte = (byte)sp.ReadByte();
        if (IncomingByte != StartOfData)
        {
          errors.Add("Nepřišel startovací byte");
          break;
        }

        List<byte> raw = new List<byte>();
        raw.Add(IncomingByte);
        bool complete = true;
        do
        {
          if (!await WaitForData(maxwaitfornextbyte))
          {
            errors.Add("Nedostatek dat po startovacím byte");
            complete = false;
            break;
          }
          raw.Add((byte)sp.ReadByte());
        } while ((raw.Count < 5) || (raw.Count < raw[3] + 5));
        if (!complete)
          break;

        // The XOR of all bytes, checksum included, is zero for a valid frame. The reply must carry
        // the request's function plus 128, which is 132 for function 4. A failed check uses up an
        // attempt and reads the next frame.
        if (raw.Aggregate((a, b) => (byte)(a ^ b)) != 0)
          errors.Add("Chybný kontrolní součet");
        else if (raw[1] == 0x80)
          errors.Add("Funkce skončila s chybou");
        else if (raw[1] == 0x00)
          errors.Add("Neznámá funkce");
        else if ((Fce + 128) != raw[1])
          errors.Add("Chybné číslo odpovědi");
        else if (RS485Addr != raw[2])
          errors.Add("Odpověď s jinou adresou");
        else
          return raw.Skip(4).Take(raw[3]).ToArray();

      }
      throw new Exception(string.Join(", ", errors));
    }
    private void callfunction(byte fun, byte[] data)
    {
      IEnumerable<byte> generalmessage = new byte[] { StartOfData, fun, RS485Addr, (byte)data.Length }.Concat(data);
      // Three 0xFF bytes go before the frame and one after it. The checksum is the XOR of the
      // frame bytes, which is the same rule ReadAndDecode checks on replies.
      var privmess = new byte[] { 0xFF, 0xFF, 0xFF }.Concat(generalmessage)
        .Concat(generalmessage.Aggregate((a, b) => (byte)(a ^ b)))
        .Concat((byte)0xFF)
        .ToArray();
      sp.Write(privmess, 0, privmess.Length);
    }

    public async void StartReading()
    {
      while (!disposing)
      {
        sp.DiscardInBuffer();
        callfunction(0x04, new byte[1] { 0 });
        if (!await WaitForData(maxwaitforfirstbyte))
          continue;
        byte[] readbytes;
        try
        {
          readbytes = await ReadAndDecode(4);
        }
        catch (Exception e)
        {
          CallError(e.Message);
          continue;
        }
        if (readbytes.Length < 4)
        {
          CallError("Příliš málo bytů v čísle čipu");
          continue;
        }
        // Takes the first four data bytes in reverse order. All zeros means no chip, so the next
        // poll waits 50 ms.
        byte[] cardnumber = readbytes.Take(4).Reverse().ToArray();
        if (cardnumber.SequenceEqual(new byte[4]))
          await Task.Delay(50);
        else if (CallChipRead(JalnoTro.KeyTechId.Hid, cardnumber))
          break;
      }

    }
  }
}
