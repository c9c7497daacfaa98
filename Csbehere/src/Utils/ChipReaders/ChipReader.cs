/*
 * Reads chip codes from one or more serial ports and raises ChipRead with a technology id and the
 * key bytes. StartReading opens each port at 9600 baud, skipping any that fail to open, runs the
 * optional InitReader and starts an asynchronous read loop for that port. Each loop recognizes
 * three frame shapes: ASCII between 0x02 and 0x03, binary frames starting 0x55 0xAA, and free
 * ASCII ended by carriage return or a 100 ms pause. Text goes through ProcessChipString, which
 * extracts a hex code and maps its length to a technology. Dispose sets the disposing flag that
 * the loops check and closes the active ports.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using System.Text.RegularExpressions;
using System.Linq;
using System.Text;
using Csbehere.Properties;
using JalnoTro;

namespace Csbehere.Utils.ChipReaders
{
    class ChipReader : ChipReaderAnc, IChipReader, IDisposable
    {
        /// <summary>
        /// Holds every port found, or the single named one. ActiveSerialPorts holds only those
        /// StartReading managed to open.
        /// </summary>
        readonly SerialPort[] AllSerialPorts;
        readonly List<SerialPort> ActiveSerialPorts = new List<SerialPort>();
        /// <summary>
        /// These hooks are set only by the single-port constructor. InitReader runs once after a
        /// port opens, and BeforeRead runs before each frame is awaited.
        /// </summary>
        readonly Action<SerialPort> InitReader;
        readonly Action<SerialPort> BeforeRead;

        /// <summary>
        /// Receives text that contains no hex code; returning true suppresses the ErrorOccured
        /// report.
        /// </summary>
        public event Func<string, bool> UnexpectedCodeHandler;

        public event Action<string> ErrorOccured;

        /// <summary>
        /// A true result ends that port's loop on the 0x55 0xAA and plain-text paths.
        /// </summary>
        public event Func<KeyTechId, byte[], bool> ChipRead;

        // zatím pokud se chip nepovedl načíst správně, tak se nepřeruší čtení, je ale vevolán handler, kde by to někdo měl "responsive" vzít,
        // informovat o chybě a rozhodnout zda dál číst nebo neučitat

        public ChipReader()
        {
            // Wraps every port name the system reports, without opening any.
            var al = SerialPort.GetPortNames();
            AllSerialPorts = al.Select(spn => new SerialPort(spn)).ToArray();
        }

        public ChipReader(string portname, Action<SerialPort> ainitreader, Action<SerialPort> abeforeread)
        {
            var sp = new SerialPort(portname);
            AllSerialPorts = new SerialPort[] { sp };
            InitReader = ainitreader;
            BeforeRead = abeforeread;
        }

        public bool HardwareReady(out string msg)
        {
            // Only checks that at least one port exists, not that any can be opened.
            if (AllSerialPorts.Any())
            {
                msg = "";
                return true;
            }
            msg = Labels.ZadnySeriovyPort;
            return false;
        }

        // nastartuje čtení ze všech dostupných portů
        public void StartReading()
        {
            ActiveSerialPorts.Clear();
            foreach (var sp in AllSerialPorts)
            {
                sp.BaudRate = 9600;
                try
                {
                    sp.Open();
                }
                catch
                {
                    // A port that fails to open is skipped without a report and stays out of
                    // ActiveSerialPorts.
                    continue;
                }
                InitReader?.Invoke(sp);
                // ReadData is async void: it returns at its first await and keeps running, so the
                // port is added while reading is already under way.
                ReadData(sp);
                ActiveSerialPorts.Add(sp);
            }
        }

        public bool HardwareReading(out string msg)
        {
            if (ActiveSerialPorts.Any())
            {
                msg = $"{Labels.AktivniPorty}: {String.Join(", ", ActiveSerialPorts.Select(sp => sp.PortName))}";
                return true;
            }
            msg = $"{Labels.NeaktivniPorty}: {String.Join(", ", AllSerialPorts.Select(sp => sp.PortName))}";
            return false;
        }

        bool ProcessChipString(string input)
        {
            IEnumerable<byte> GetBinaryFromHexString(string s)
            {
                for (int i = 0; i < s.Length; i += 2)
                    yield return Convert.ToByte(s.Substring(i, 2), 16);
            }

            if (input.StartsWith("Detected card ID: "))
                input = input.Substring("Detected card ID: ".Length).Trim();
            // Takes the first run of 8 to 15 hex digits. A longer run yields its first 15
            // characters, which falls to the default case, as do the odd lengths 9, 11 and 13.
            var r = new Regex("[0-9a-f]{8,15}").Match(input.ToLowerInvariant());
            if (r.Success)
            {
                switch (r.Groups[0].Length)
                {
                    case 8: //EM
                    case 14: //hitag
                        // 8 or 14 digits give 4 or 7 bytes in reverse order; for example, 01020304
                        // becomes 04 03 02 01.
                        return ChipRead?.Invoke(KeyTechId.EM, GetBinaryFromHexString(r.Groups[0].Value).Reverse().ToArray()) == true;
                    case 10: //DPRAM
                        return ChipRead?.Invoke(KeyTechId.DPRAM, GetBinaryFromHexString(r.Groups[0].Value).ToArray()) == true;
                    case 12: //EM709 nebo DPRAM56
                        byte[] data = GetBinaryFromHexString(r.Groups[0].Value).ToArray();
                        // The XOR of all 6 bytes must be 0, so the last byte is a check byte, and
                        // the first 5 bytes are reported as DPRAM.
                        if (data.Aggregate((a, b) => (byte)(a ^ b)) == 0)
                            return ChipRead?.Invoke(KeyTechId.DPRAM, data.Take(5).ToArray()) == true;
                        ErrorOccured?.Invoke($"{Labels.PrijatNeocekavanyKod}: {input}");
                        return false;
                    default:
                        ErrorOccured?.Invoke($"{Labels.PrijatNeocekavanyKod}: {input}");
                        return false;
                }
            }
            else
            {
                if (UnexpectedCodeHandler?.Invoke(input) != true)
                    ErrorOccured?.Invoke($"{Labels.PrijatNeocekavanyKod}: {input}");
            }
            return false;

        }

        private async void ReadData(SerialPort s)
        {
            // pokud se podaří načíst kód, tak se čtení ukončí
            while (!disposing)
            {
                // Each iteration reads one byte and chooses the frame format from it.
                BeforeRead?.Invoke(s);
                List<byte> total = new List<byte>();

                byte[] buffer = new byte[1];

                try
                {
                    // A failure here ends the loop, and it is reported only when it is not caused
                    // by Dispose.
                    await s.BaseStream.ReadAsync(buffer, 0, 1);
                }
                catch (Exception ex)
                {
                    if (!disposing) ErrorOccured?.Invoke(ex.Message);
                    break;
                }
                if (buffer[0] == 0x02) //EM906 a 909
                {
                    while (true)
                    {
                        try
                        {
                            await s.BaseStream.ReadAsync(buffer, 0, 1);
                        }
                        catch (Exception ex)
                        {
                            if (!disposing) ErrorOccured?.Invoke(ex.Message);
                            return;
                        }
                        if (buffer[0] == 0x03) break;
                        total.Add(buffer[0]);
                    }
                    // The result is not used, so this frame format keeps the loop running after a
                    // read.
                    ProcessChipString(Encoding.ASCII.GetString(total.ToArray()).Trim());
                }
                else
                {
                    total.Add(buffer[0]);
                    try
                    {
                        using (var cts = new CancellationTokenSource())
                        {
                            // The pending read then throws into the catch below, which treats any
                            // exception as the end of the frame.
                            cts.Token.Register(() => s.BaseStream.Close());//nejde vyhodit s vyjimkou, proto tohle...
                            while (!disposing)
                            {
                                // The 100 ms window restarts before each byte, so a frame ends
                                // after 100 ms without data.
                                cts.CancelAfter(100);
                                await s.BaseStream.ReadAsync(buffer, 0, 1,cts.Token); 
                                // Carriage return (13) ends a text frame. Frames starting 0x55
                                // 0xAA are binary and may contain 13, so they end only on the
                                // timeout.
                                if (!total.Take(2).SequenceEqual(new byte[] { 0x55, 0xaa }))
                                {
                                    if (buffer[0] == 13) throw new Exception("newline found");
                                }
                                total.Add(buffer[0]);
                            }
                        }
                    }
                    // EM956U, UHFT, EM903-20, EM903-36
                    catch (Exception)
                    {
                        // A frame made of the single byte 10 is skipped without being processed.
                        if (total.Count != 1 || total[0] != 10) //EM956U nahrada lomitka
                        {
                            // Binary frames are 7, 10 or 13 bytes: the 0x55 0xAA header, a 4, 7 or
                            // 10 byte payload, and a check byte that makes the XOR of all bytes
                            // after the header 0.
                            if ((total.Count == 7 || total.Count == 10 || total.Count == 13) && total.Take(2).SequenceEqual(new byte[] { 0x55, 0xaa }))
                            {
                                if (total.Skip(2).Aggregate((byte)0, (acc, value) => (byte)(acc ^ value)) == 0)
                                {
                                    // Skip(2).Take(Count - 3) drops the header and the check byte,
                                    // for example leaving 4 payload bytes from a 7-byte frame.
                                    if (ChipRead?.Invoke(KeyTechId.EM, total.Skip(2).Take(total.Count - 3).ToArray()) == true)
                                        return;
                                }
                                else
                                    ErrorOccured?.Invoke(Labels.NeplatnySoucetMifare);
                            }
                            else if (ProcessChipString(Encoding.ASCII.GetString(total.ToArray())))
                                break;
                        }
                        // The timeout closed the stream, so the port is reopened before the next
                        // frame; if reopening fails, the loop ends.
                        if (!s.IsOpen)
                        {
                            try
                            {
                                await OpenPortIfNotDisposing(s, 30);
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
            // Set before closing, so the read failures the close causes are not reported.
            disposing = true;
            // Iterates over a copy because the list is changed inside the loop.
            foreach (var serialPort in ActiveSerialPorts.ToList())
            {
                serialPort.Close();
                ActiveSerialPorts.Remove(serialPort);
            }
        }
    }

}
