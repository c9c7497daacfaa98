/*
 * Reads Mifare frames from a single serial port without sending any request. StartReading treats
 * 100 ms without data as the end of a frame, using a cancellation token that closes the stream.
 * ProcessBuffer then checks the frame and reports the key as VISeM through CallChipRead, and a
 * true result stops reading. After each timeout the closed port is reopened before the next frame.
 */
using System;
using System.Linq;
using System.IO.Ports;
using System.Text;
using System.Collections.Generic;
using JalnoTro;
using System.Threading;

namespace Csbehere.Utils.ChipReaders
{
    class ChipReaderMIVEZOMifare : ChipReaderSingleCOMPortAnc, IChipReader
    {
        public ChipReaderMIVEZOMifare(string portname) : base()
        {
            sp = new SerialPort(portname);
            sp.Parity = Parity.Even;
        }
        /// <summary>
        /// Checks run in this order: the XOR of all bytes is 0, there are at least 10 bytes, and
        /// 0x03 is second from the end. The 8 ASCII hex characters before the last two bytes then
        /// give 4 key bytes, for example "01234567" gives 01 23 45 67.
        /// </summary>
        bool ProcessBuffer(List<byte> total)
        {
            if (total.Aggregate((a, b) => (byte)(a ^ b)) != 0)
            {
                CallError("Neplatný kontrolní součet");
                return false;
            }
            byte[] GetBinaryFromHexString(string s)
            {
                IEnumerable<byte> internalGetBinaryFromHexString(string s2)
                {
                    for (int i = 0; i < s2.Length; i += 2)
                        yield return Convert.ToByte(s2.Substring(i, 2), 16);
                }

                return internalGetBinaryFromHexString(s).ToArray();
            }

            if (total.Count < 10)
            {
                CallError("Příliš krátká zpráva");
                return false;
            }

            if (total[total.Count - 2] != 0x03)
            {
                CallError("Chybný konec zprávy");
                return false;
            }

            var str = total.GetRange(total.Count - 10, 8).ToArray();
            string hexstr = Encoding.ASCII.GetString(str);

            byte[] data;
            try
            {
                // A non-hex character makes Convert.ToByte throw, which is reported as invalid
                // chip data.
                data = GetBinaryFromHexString(hexstr);
            }
            catch (Exception)
            {
                CallError("Neplatná data čipu " + hexstr);
                return false;
            }

            return CallChipRead(KeyTechId.VISeM, data);
        }

        public async void StartReading()
        {
            while (!disposing)
            {
                List<byte> total = new List<byte>();

                byte[] buffer = new byte[1];

                try
                {
                    // The first byte of a frame is awaited with no timeout.
                    await sp.BaseStream.ReadAsync(buffer, 0, 1);
                }
                catch (Exception ex)
                {
                    // A read failure ends reading; it is reported unless it comes from disposal.
                    if (!disposing) CallError(ex.Message);
                    break;
                }
                total.Add(buffer[0]);

                using (var cts = new CancellationTokenSource())
                {
                    // When the token fires, the pending read throws into the catch below.
                    cts.Token.Register(() => sp.BaseStream.Close());//nejde vyhodit s vyjimkou, proto tohle...
                    try
                    {
                        while (true)
                        {
                            // The window restarts before each byte, so a frame ends after 100 ms
                            // without data.
                            cts.CancelAfter(100);
                            await sp.BaseStream.ReadAsync(buffer, 0, 1, cts.Token);
                            total.Add(buffer[0]);
                        }
                    }
                    catch (Exception)
                    {
                        // Every frame, valid or not, ends in this catch; a frame that fails the
                        // checks falls through to reopening the port.
                        if (ProcessBuffer(total))
                            break;
                        // The timeout closed the stream, so the port must be reopened before the
                        // next frame; if reopening fails, reading stops.
                        if (!sp.IsOpen)
                        {
                            try
                            {
                                await OpenPortIfNotDisposing(sp, 30);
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
