using Lantavex.Base;
using System;
using System.Linq;

namespace Csbehere.Utils.ChipReaders
{
  /// <summary>
  /// Abstrakt nad všemi možnými vlassnostmi čtecích za nejrůznějších jader
  /// </summary>
  class ChipReader : ChipReaderAnc, IChipReader, IDisposable
  {
    private readonly System.Collections.Generic.List<System.IO.Ports.SerialPort> ActiveSerialPorts = new System.Collections.Generic.List<System.IO.Ports.SerialPort>();
    private readonly System.IO.Ports.SerialPort[] AllSerialPorts;

    private readonly Action<System.IO.Ports.SerialPort> InitReader;
    private readonly Action<System.IO.Ports.SerialPort> BeforeRead;

    public event Func<JalnoTro.KeyTechId, byte[], bool> ChipRead;
    public event Func<string, bool> UnexpectedCodeHandler;
    public event Action<string> ErrorOccured;

    /// <summary>
    /// Konstruktor využívající všechny seriové porty
    /// </summary>
    public ChipReader()
    {
      // One port object per port name present at construction; ports added later are not seen
      // until a new instance is made.
      AllSerialPorts = System.IO.Ports.SerialPort.GetPortNames()
        .Select(spn => new System.IO.Ports.SerialPort(spn))
        .ToArray();
    }
    /// <summary>
    /// Konstruktor pro speciální reader, kdy je potřeba buď zavolat prvotní úvodní command, nebo resetne nějaký hardware zařízení
    /// </summary>
    public ChipReader(string portname
      , Action<System.IO.Ports.SerialPort> ainitreader
      , Action<System.IO.Ports.SerialPort> abeforeread)
    {
      // Only this one port is used, and the init and before-read actions apply only to instances
      // made by this constructor.
      var s = new System.IO.Ports.SerialPort(portname);
      AllSerialPorts = new System.IO.Ports.SerialPort[] { s };
      InitReader = ainitreader;
      BeforeRead = abeforeread;
    }
    /// <summary>
    /// Pokud jsou nějaké seriové porty dostupné, tak říkáme, že je připraven k práci a dáme prázdnou hlášku
    /// Okay, může to být trochu hack, neb se zde nezjišťuje stav konkrétního hardware, netuší, jestli na portu něco je.
    /// Ale dává to smysl v tom, že na přidáním čtečky se restartuje aplikace a je tak zde všechna hardware konfigurována.
    /// A nenajde li nic, dá to adekvátní hlášku.
    /// </summary>
    public bool HardwareReady(out string msg)
    {
      // Only checks that port names exist, not that any reader answers on them.
      if (AllSerialPorts.Any())
      {
        msg = "";
        return true;
      }
      else
      {
        msg = Properties.Labels.ZadnySeriovyPort;
        return false;
      }
    }
    /// <summary>
    /// Register all readers for incoming connections... (Hence they have to be opened!)
    /// </summary>
    public void StartReading()
    {
      // Cleared first so a repeated call does not list a port twice.
      ActiveSerialPorts.Clear();
      foreach (var currport in AllSerialPorts)
      {
        if (currport.IsOpen)
        {
          // Already opened and read by an earlier call; kept listed so Dispose closes it.
          ActiveSerialPorts.Add(currport);
          continue;
        }
        currport.BaudRate = 9600;
        try
        {
          // A port that cannot be opened is skipped silently and stays out of ActiveSerialPorts,
          // so HardwareReading lists it as inactive.
          currport.Open();
        }
        catch
        {
          continue;
        }
        InitReader?.Invoke(currport);
        // Not awaited: ReadData runs its own loop and returns at its first await, so every port
        // starts listening before the next one is opened.
        ReadData(currport);
        ActiveSerialPorts.Add(currport);
      }
    }

    public bool HardwareReading(out string msg)
    {
      if (ActiveSerialPorts.Any())
      {
        msg = Properties.Labels.AktivniPorty + ": " + String.Join(", ", ActiveSerialPorts.Select(sp => sp.PortName));
        return true;
      }
      else
      {
        // With no active port, all known ports are listed as inactive.
        msg = Properties.Labels.NeaktivniPorty + ": " + String.Join(", ", AllSerialPorts.Select(sp => sp.PortName));
        return false;
      }
    }

    

    private bool ProcessChipString(string input)
    {
      System.Collections.Generic.IEnumerable<byte> GetBinaryFromHexString(string s)
      {
        // Pairs of hex digits become bytes in order, e.g. "0a1b" gives 0x0A, 0x1B; an odd length
        // throws on the last single digit.
        return Enumerable.Range(0, s.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(s.Substring(x, 2), 16));
      }

      if (input.StartsWith("Detected card ID: "))
        input = input.Substring("Detected card ID: ".Length).Trim();

      // Matching runs on lower case, so upper-case hex is accepted; the match takes up to 15
      // digits from the first hex run found.
      System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(input.ToLowerInvariant(), @"[0-9a-f]{8,15}", System.Text.RegularExpressions.RegexOptions.Singleline);
      if (match.Success)
        switch (match.Groups[0].Length)
        {
          case 8:
          case 14:
            // Eight or fourteen digits are taken as four-byte Mifare and the byte order is
            // reversed; fourteen digits give seven bytes, which are still passed on under the
            // four-byte type.
            return ChipRead?.Invoke(JalnoTro.KeyTechId.Mifare4bytes, GetBinaryFromHexString(match.Groups[0].Value).Reverse().ToArray()) ?? false;

          case 10:
            return ChipRead?.Invoke(JalnoTro.KeyTechId.Mifare5bytes, GetBinaryFromHexString(match.Groups[0].Value).ToArray()) ?? false;

          case 12:
            // Twelve digits give six bytes, and the sixth is an XOR check: all six XOR to zero,
            // and only the first five are passed on.
            System.Collections.Generic.IEnumerable<byte> binary = GetBinaryFromHexString(match.Groups[0].Value).ToArray();
            if (binary.Aggregate((a, b) => (byte)(a ^ b)) == 0)
              return ChipRead?.Invoke(JalnoTro.KeyTechId.Mifare5bytes, binary.Take(5).ToArray()) ?? false;
            else
              ErrorOccured?.Invoke($"{Properties.Labels.PrijatNeocekavanyKod}: {input}");
            return false;

          default:
            ErrorOccured?.Invoke($"{Properties.Labels.PrijatNeocekavanyKod}: {input}");
            return false;
        }
      // Text with no hex run is offered to UnexpectedCodeHandler first; an error is raised only
      // when no handler claims it.
      if (UnexpectedCodeHandler?.Invoke(input) != true)
        ErrorOccured?.Invoke($"{Properties.Labels.PrijatNeocekavanyKod}: " + input);
      return false;
    }
    private async void ReadData(System.IO.Ports.SerialPort s)
    {
      // One pass reads one frame; the loop ends on dispose or when a ChipRead handler returns
      // true.
      while (!disposing)
      { // start of block, wait for timeout
        BeforeRead?.Invoke(s);
        System.Collections.Generic.List<byte> total = new System.Collections.Generic.List<byte>();
        byte[] buffer = new byte[1];
        try
        {
          // A read failing after Dispose ends the loop; any other failure is reported through
          // ErrorOccured and also ends the loop.
          await s.BaseStream.ReadAsync(buffer, 0, 1);
        }
        catch (Exception ex)
        {
          if (disposing)
            break;
          ErrorOccured?.Invoke(ex.Message);
          break;
        }
        // A frame starting with 0x02 is read byte by byte up to 0x03 with no timeout, so a missing
        // 0x03 keeps this read waiting.
        if (buffer[0] == 0x02) //WinTouch
        {
          while (true)
          {
            try
            {
              await s.BaseStream.ReadAsync(buffer, 0, 1);
            }
            catch (Exception ex)
            {
              if (!disposing)
                ErrorOccured?.Invoke(ex.Message);
              return;
            }
            if (buffer[0] == 0x03) //WinTouch
              break;
            total.Add(buffer[0]);
          }
          // For these frames the ChipRead result is ignored, so the loop always goes on.
          _ = ProcessChipString(System.Text.Encoding.ASCII.GetString(total.ToArray()).Trim());
        }
        else
        {
          total.Add(buffer[0]);
          try
          {
            using (var cts = new System.Threading.CancellationTokenSource())
            {
              System.Threading.CancellationToken ct = cts.Token;
              // Cancelling closes the base stream, since the port's stream may not honour the
              // token; the 100 ms timeout therefore leaves the port closed, and it is reopened
              // below.
              ct.Register(() => s.BaseStream.Close());
              while (!disposing)
              {
                // Each byte restarts the 100 ms window, so a frame ends after 100 ms of silence.
                cts.CancelAfter(100);
                await s.BaseStream.ReadAsync(buffer, 0, 1, cts.Token);
                // A carriage return ends a text frame at once; frames starting with 0x55 0xAA are
                // binary and may contain 0x0D as data.
                if (!total.Take(2).SequenceEqual(new byte[] { 0x55, 0xAA }) && (buffer[0] == '\r'))
                  throw new Exception("newline found");
                total.Add(buffer[0]);
              }
            }
          }
          catch (Exception)
          {
            // A lone '\n' is the tail of a '\r\n' ending already handled in the previous pass, so
            // it is dropped.
            if (total.Count != 1 || total[0] != '\n')  // \n accept due to added after \r
            {
              // A binary frame is two header bytes, the payload and one XOR check byte: seven
              // bytes give a four-byte card number.
              if (((total.Count == 7) || (total.Count == 10) || (total.Count == 13)) && total.Take(2).SequenceEqual(new byte[] { 0x55, 0xAA }))
              {
                // The XOR covers everything after the header, check byte included, so a valid
                // frame gives zero.
                if (total.Skip(2).Aggregate((byte)0, (acc, value) => (byte)(acc ^ value)) == 0)
                {
                  if (ChipRead?.Invoke(JalnoTro.KeyTechId.Mifare4bytes, total.Skip(2).Take(total.Count - 3).ToArray()) == true)
                    break;
                }
                else
                  ErrorOccured?.Invoke(Properties.Labels.NeplatnySoucetMifare);
              }
              else if (ProcessChipString(System.Text.Encoding.ASCII.GetString(total.ToArray()))) // vyrobí string, zparsuje číslo, zavolá funkci "ChipRead", když vrátí true, tak skončíme. Jinak jde smyčka dál.
                break;
            }
            // Reopens the port that the timeout closed before the next frame is read.
            if (!s.IsOpen)
            {
              try
              {
                await OpenPortIfNotDisposing(s);
              }
              catch (Exception ex)
              {
                ErrorOccured?.Invoke(ex.Message);
                break;
              }
            }
          }
        }
      }
    }
    public void Dispose()
    {
      disposing = true;
      // A copy is walked because items are removed from the list in the loop.
      foreach (var s in ActiveSerialPorts.ToList())
      {
        s.Close();
        ActiveSerialPorts.Remove(s);
      }
    }
  }

  class ChipReaderAnc
  {
    /// <summary>
    /// Shared by the read loops and OpenPortIfNotDisposing; once set, loops stop at their next
    /// check.
    /// </summary>
    protected bool disposing;

    /// <summary>
    /// v případě, že COM není otevřený (a jiná operační smyčka jej může asynchroně zavřít), tak se jej pokoušíme co nejrychleji znova otevřít
    /// </summary>
    protected async System.Threading.Tasks.Task OpenPortIfNotDisposing(System.IO.Ports.SerialPort s, int attempts = 30)
    {
      // Tries up to 31 times, 10 ms apart, so about 300 ms before the last failure is rethrown;
      // stops at once if disposing.
      while (!disposing)
        try
        {
          s.Open();
          if (!s.IsOpen)
            throw new ApplicationException("open succeeded, but not open?!");
          break;
        }
        catch
        {
          if (attempts-- > 0)
            await System.Threading.Tasks.Task.Delay(10);
          else
            throw;
        }
    }
  }
  /// <summary>
  /// A specific Chip reader
  /// </summary>
  class ChipReaderSingleCOMPortAnc : ChipReaderAnc, IDisposable
  {
    protected System.IO.Ports.SerialPort sp;
    public event Func<JalnoTro.KeyTechId, byte[], bool> ChipRead;
    public event Action<string> ErrorOccured;

    /// <summary>
    /// Returns false when nobody handles the event, so read loops keep going.
    /// </summary>
    protected bool CallChipRead(JalnoTro.KeyTechId keytechid, byte[] chipnumber) => ChipRead?.Invoke(keytechid, chipnumber) ?? false;
    protected void CallError(string msg) => ErrorOccured?.Invoke(msg);

    public bool HardwareReady(out string msg)
    {
      try
      {
        // Opening the port is the readiness test; an open that throws (busy or missing port) gives
        // its message and false.
        sp.Open();
      }
      catch (Exception e)
      {
        msg = e.Message;
        return false;
      }
      msg = "";
      return true;
    }

    public void Dispose()
    {
      // Runs once; disposing is set before closing, so a loop blocked on the stream sees the flag
      // when the close makes its read fail.
      if (!disposing)
      {
        disposing = true;
        if (sp.IsOpen)
          sp.Close();
      }
    }


  }
}
