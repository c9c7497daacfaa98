using csbeheresrv;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;

namespace csbeheresrv
{
  // jeden klient pro jedno fyzické ELVIs zařízení
  internal sealed class ELVIsClient : IDisposable
  {
    // socket tohoto připojení
    readonly Socket socket;
    readonly ClientDisconnectedDelegate doDisconnect;
    readonly Stream networkStream;

    /// <summary>
    /// Thrown for a reserved or badly escaped byte, so that only the current frame is dropped.
    /// </summary>
    [Serializable]
    private class EInvalidData : Exception
    {
      public EInvalidData()
      {
      }

      public EInvalidData(string message) : base(message)
      {
      }

      public EInvalidData(string message, Exception innerException) : base(message, innerException)
      {
      }

      protected EInvalidData(SerializationInfo info, StreamingContext context) : base(info, context)
      {
      }
    }

    // je byte escape znakem (25)? byty 1, 2, 3 jsou rezervované a v datech být nesmí
    bool IsEncodingByte(byte b)
    {
      switch (b)
      {
        case 25:
          return true;
        case 1:
        case 2:
        case 3:
          throw new EInvalidData();
      }
      return false;
    }

    // zpětný překlad bytu následujícího po escape znaku
    byte DecodeByte(byte b)
    {
      switch (b)
      {
        case 49: return 1;
        case 50: return 2;
        case 51: return 3;
        case 25: return (byte)25;
      }
      throw new EInvalidData();
    }

    // čtení jednoho zakódovaného bytu s překladem
    async Task<byte> ReadEncodedByte(Socket s)
    {
      byte[] bb = new byte[1];
      // A read that returns zero bytes ends with EndOfStreamException.
      await ReadExactly(bb, 0, 1);
      if (IsEncodingByte(bb[0]))
      {
        await ReadExactly(bb, 0, 1);
        return DecodeByte(bb[0]);
      }
      return bb[0];
    }

    // čtení přesného počtu bytů; konec spojení hlásí EndOfStreamException
    private async Task ReadExactly(byte[] buffer, int offset, int count)
    {
      while (count > 0)
      {
        int n = await this.networkStream.ReadAsync(buffer, offset, count);
        if (n == 0)
          throw new EndOfStreamException();
        offset += n;
        count -= n;
      }
    }

    // dekódování celé posloupnosti bytů
    IEnumerable<byte> decodedata(IEnumerable<byte> indata)
    {
      bool wasesc = false;
      foreach (byte b in indata)
      {
        if (wasesc)
        {
          yield return DecodeByte(b);
          wasesc = false;
        }
        else if (IsEncodingByte(b))
          wasesc = true;
        else
          yield return b;
      }
      if (wasesc) throw new EInvalidData(); // data končí escape znakem => nepřijímáme
    }

    public ELVIsClient(Socket socket, ClientDisconnectedDelegate doDisconnect)
    {
      this.socket = socket;
      this.doDisconnect = doDisconnect;
      // The stream owns the socket, so disposing the stream also closes the socket.
      networkStream = new NetworkStream(this.socket, true);
      // Disconnect polling runs on its own task for the lifetime of the client.
      Task.Factory.StartNew(this.CheckForConnection);
    }
    
    public void Dispose()
    {
      this.networkStream.Dispose();
    }

    // odeslání zprávy do ELVIs HW
    private void SendMessage(ELVIsMessage m)
    {
      byte[] mesg = m.AsBytes().ToArray();
      this.networkStream.Write(mesg, 0, mesg.Length);
    }

    public async void Do()
    {
      try
      {
        // The clock and send mode are pushed once on connect, and send failures are ignored.
        SendMessage(new ELVIsSetRTCCurrentTimeMessage());
        SendMessage(new ELVIsSetImmediateRFSendMessage());
      }
      catch { }
      while (socket.Connected)
      {
        try
        {
          byte[] b1 = new byte[1];
          // Scans to a start byte 1. Repeated 1s are consumed until the
          // length byte appears.
          await ReadExactly(b1, 0, 1);
          while (b1[0] != 1)
          {
            await ReadExactly(b1, 0, 1);
          }
          do
          {
            await ReadExactly(b1, 0, 1);
          } while (b1[0] == 1);
          byte length = b1[0];
          // Anything shorter than 6 cannot hold a header, so resync starts over.
          if (length < 6)
            continue; // neplatná délka zprávy => začít znovu
          byte[] alldata = new byte[length];
          alldata[0] = length;
          // The length byte counts itself, so length-1 more bytes follow. Reads repeat until
          // all of them arrive.
          await ReadExactly(alldata, 1, length - 1);
          byte[] decodeddata;
          try
          {
            // Decodes a copy, because the CRC must be computed over the still-escaped alldata.
            decodeddata = decodedata(alldata).ToArray();
          }
          catch (EInvalidData)
          {
            continue;
          }
          byte crc1;
          byte crc2;
          try
          {
            // The CRC bytes are escaped individually, matching the sender.
            crc1 = await ReadEncodedByte(socket);
            crc2 = await ReadEncodedByte(socket);
          }
          catch (EInvalidData)
          {
            continue;
          }
          await ReadExactly(b1, 0, 1);
          if (b1[0] != 2)
            continue;
          // The CRC is sent high byte first, hence crc2 and crc1 are swapped for BitConverter.
          if (!ELVIsHelpers.CheckCRC(alldata, BitConverter.ToUInt16(new byte[] { crc2, crc1 }, 0)))
            continue;

          try
          {
            var message = ELVIsMessage.Decode(decodeddata);
          }
          catch (Exception)
          {
          }
        }
        catch (EndOfStreamException)
        {
          break;
        }
        catch 
        { }
      }
    }

    // kontrola připojení klienta
    void CheckForConnection()
    {
      for (; ; )
      {
        bool closed;
        try
        {
          // A readable socket whose peek returns no data means the peer closed it.
          closed = socket.Poll(1, SelectMode.SelectRead) && socket.Receive(new byte[1], SocketFlags.Peek) == 0;
        }
        catch (SocketException)
        {
          closed = true;
        }
        if (closed && doDisconnect != null)
        {
          // Called once, then polling stops.
          doDisconnect(this);
          break;
        }
        Thread.Sleep(100);
      }
    }
  }
}
