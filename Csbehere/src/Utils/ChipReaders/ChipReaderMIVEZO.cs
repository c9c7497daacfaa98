/*
 * StartReading loops: it clears stale input, sends function 4 with one zero data byte, waits for a
 * reply and decodes it with ReadAndDecode. A reply whose first four payload bytes are all zero is
 * not reported, and the loop polls again after 50 ms. Any other reply is reversed and passed to
 * CallChipRead, and a true result ends polling. Decode failures are reported through CallError,
 * and polling continues.
 */
using System;
using System.Linq;
using System.IO.Ports;
using System.Collections.Generic;
using JalnoTro;
using System.Threading.Tasks;
using Lantavex.Base;

namespace Csbehere.Utils.ChipReaders
{
    /// <summary>
    /// Polls a MIVEZO reader over RS485 by sending function 4 and decoding the framed reply. Frames
    /// are start byte, function, address, length, payload and one XOR byte.
    /// </summary>
    class ChipReaderMIVEZO : ChipReaderSingleCOMPortAnc, IChipReader
    {
        /// <summary>
        /// Every frame starts with StartOfData; RS485Addr is both the address sent and the one a
        /// reply must carry.
        /// </summary>
        const byte StartOfData = 0xC5;
        const byte RS485Addr = 0xF0;

        public ChipReaderMIVEZO(string portname) : base()
        {
            sp = new SerialPort(portname);
            sp.Parity = Parity.Even;
        }

        /// <summary>
        /// Counted in WaitForData iterations of Task.Delay(1), so the real wait is at least this
        /// many milliseconds.
        /// </summary>
        const byte maxwaitfornextbyte = 10;
        const byte maxwaitforfirstbyte = 100;

        /// <summary>
        /// Returns true only if the port is still open and has bytes waiting once the loop stops.
        /// </summary>
        async Task<bool> WaitForData(int maxmillis)
        {
            while (sp.IsOpen && maxmillis-- > 0 && sp.BytesToRead == 0)
            {
                await Task.Delay(1);
            }
            return sp.IsOpen && sp.BytesToRead > 0;
        }

        /// <summary>
        /// Each attempt that fails a check records a message and retries. When the attempts run
        /// out, or no start byte arrives, all collected messages are thrown in one exception.
        /// </summary>
        async Task<byte[]> ReadAndDecode(byte Fce, int maxattempts = 3)
        {
            List<string> errors = new List<string>();

            while (maxattempts-- > 0)
            {
                // If no start byte arrives in time, the attempts end at once.
                if (!await WaitForData(maxwaitfornextbyte))
                {
                    errors.Add("Nepřišel startovací byte");
                    break;
                }
                byte sob = (byte)sp.ReadByte();
                if (sob != StartOfData)
                {
                    // Restores the attempt, so skipping noise before the start byte costs nothing.
                    maxattempts++;
                    continue;
                }

                var raw = new List<byte>();
                raw.Add(sob);

                // Reads until the 4 header bytes plus one more are in, then until raw[3] + 5
                // bytes. For example, raw[3] = 4 needs 9 bytes: start, function, address, length,
                // 4 payload bytes and the check byte.
                do
                {
                    // A gap in the middle of a frame throws at once instead of retrying.
                    if (!await WaitForData(maxwaitfornextbyte))
                    {
                        errors.Add("Nedostatek dat po startovacím byte");
                        throw new Exception(String.Join(", ", errors));
                    }
                    raw.Add((byte)sp.ReadByte());
                }
                while (raw.Count < 5 || raw.Count < raw[3] + 5);

                // The XOR over the whole frame, including the check byte, is 0 when the frame is
                // valid.
                if (raw.Aggregate((a, b) => (byte)(a ^ b)) != 0)
                {
                    errors.Add("Chybný kontrolní součet");
                    continue;
                }
                if (raw[1] == 0x80)
                {
                    errors.Add("Funkce skončila s chybou");
                    continue;
                }
                if (raw[1] == 0x00)
                {
                    errors.Add("Neznámá funkce");
                    continue;
                }
                // A reply carries the request function with bit 0x80 set, for example 0x84 for
                // function 4.
                if (Fce + 0x80 != raw[1])
                {
                    errors.Add("Chybné číslo odpovědi");
                    continue;
                }
                if (RS485Addr != raw[2])
                {
                    errors.Add("Odpověď s jinou adresou");
                    continue;
                }
                return raw.Skip(4).Take(raw[3]).ToArray();
            }
            throw new Exception(String.Join(", ", errors));
        }

        void callfunction(byte fun, byte[] data)
        {
            // For function 4 with data {0}, the frame is C5 04 F0 01 00 with XOR 0x30. What is
            // sent is FF FF FF C5 04 F0 01 00 30 FF.
            var raw = new byte[] { StartOfData, fun, RS485Addr, (byte)data.Length }.Concat(data);
            var datatosend =
                new byte[] { 0xff, 0xff, 0xff }
                .Concat(raw)
                .Concat(raw.Aggregate((a, b) => (byte)(a ^ b)))
                .Concat((byte)0xff)
                .ToArray();
            sp.Write(datatosend, 0, datatosend.Length);
        }

        public async void StartReading()
        {
            while (!disposing)
            {
                // Dropping stale bytes keeps the next reply matched to this request.
                sp.DiscardInBuffer();
                callfunction(4, new byte[] { 0 });
                // If nothing arrives in time, the loop sends the request again.
                if (await WaitForData(maxwaitforfirstbyte))
                {
                    byte[] readall;
                    try
                    {
                        readall = await ReadAndDecode(4);
                    }
                    catch (Exception e)
                    {
                        CallError(e.Message);
                        continue;
                    }
                    if (readall.Length < 4)
                    {
                        CallError("Příliš málo bytů v čísle čipu");
                    }
                    else
                    {
                        // The key is the first four payload bytes in reverse order.
                        var keyarr = readall.Take(4).Reverse().ToArray();
                        if (keyarr.SequenceEqual(new byte[4]))
                        {
                            await Task.Delay(50);
                        }
                        else
                        {
                            if (CallChipRead(KeyTechId.MIVEZO, keyarr)) return;
                        }
                    }
                }
            }
        }
    }
}
