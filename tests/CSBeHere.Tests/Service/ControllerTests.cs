/*
 * Tests the controller side of the service. ProcessData is fed reader datagrams built by
 * ReaderMessage. Each one is validated, then registers the controller and its nonce, then triggers
 * an access check against the database. No database is reachable here, so the tests tell the
 * stages apart by the exceptions thrown and by the listener's controller table. Further tests
 * start and stop the shared communication, turn shifts into door-open intervals, and unpack an
 * escaped, CRC-checked frame with Unescape.
 */
extern alias srv;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Csbehere.Utils;
using srv::csbeheresrv;
using JalnoTro;
using MilaLio.Utils;
using Xunit;

namespace CSBeHere.Tests.Service
{
    public class ControllerTests
    {
        /// <summary>
        /// This serial identifies the controller in the listener's table through
        /// TryGetControllerInfo.
        /// </summary>
        static readonly byte[] Serial = { 9, 8, 7, 6 };

        // A reader message as a controller sends it: header with digest over everything after it.
        static byte[] ReaderMessage(uint ardmsg, bool tamper = false)
        {
            // The payload is a Wiegand 26 read of a three-byte chip on gate 2, and the header's
            // Length is set to its serialized size.
            var payload = new ChipOnWiegand26 { gate = 2, chipid = new byte[] { 0x10, 0x20, 0x30 } }.StructureToByteArray();
            var header = new UDPHeader { serialnr = Serial, Func = (byte)FUNC.WIEGAND26, Length = (ushort)payload.Length, Nonce = new Nonce { restart = 1, ard_msg = ardmsg } };
            header.digest = LantavexCommunicationUtils.ComputeDigestForBytes(header.StructureToByteArray().Concat(payload).ToArray());
            var msg = header.StructureToByteArray().Concat(payload).ToArray();
            // Tampering flips the last payload byte, which breaks only the digest.
            if (tamper) msg[msg.Length - 1] ^= 0xFF;
            return msg;
        }

        [Fact]
        public async Task ReaderMessageIsCheckedThenAskedOfTheDatabaseAndItsReplayDropped()
        {
            // Port 0 lets the OS pick a free port. Datagrams are passed straight to ProcessData
            // instead of over the socket.
            var listener = new LantavexListener(new IPEndPoint(IPAddress.Loopback, 0));
            // The sender endpoint is what the listener records as the controller's ip.
            var from = new IPEndPoint(IPAddress.Loopback, 50000);
            Task Receive(byte[] msg) => listener.ProcessData(new UdpReceiveResult(msg, from));
            try
            {
                // A wrong digest only goes to the discarded-message log (the database is absent here).
                var ex = await Assert.ThrowsAnyAsync<Exception>(() => Receive(ReaderMessage(5, tamper: true)));
                // GetBaseException reaches the innermost exception, a DbException from the
                // unreachable database.
                Assert.IsAssignableFrom<DbException>(ex.GetBaseException());
                // A message that fails validation must not register the controller.
                Assert.False(listener.TryGetControllerInfo(Serial, out _));

                // A valid one registers the controller and reaches the access check in the database.
                ex = await Assert.ThrowsAnyAsync<Exception>(() => Receive(ReaderMessage(5)));
                Assert.IsAssignableFrom<DbException>(ex.GetBaseException());
                Assert.True(listener.TryGetControllerInfo(Serial, out var ci));
                Assert.Equal(from, ci.ip);
                Assert.Equal(5u, ci.Nonce.ard_msg);

                // Its replay is dropped quietly; an older counter is logged as discarded.
                await Receive(ReaderMessage(5));
                // A lower counter throws, because logging it as discarded needs the database. The
                // stored counter stays at 5.
                await Assert.ThrowsAnyAsync<Exception>(() => Receive(ReaderMessage(4)));
                Assert.Equal(5u, ci.Nonce.ard_msg);
            }
            finally
            {
                // Close runs in finally so the socket is released even when an assertion fails.
                listener.Close();
            }
        }

        [Fact]
        public void CommunicationStartsWithoutTheDatabaseAndStopsCleanly()
        {
            // Loading the controllers fails here (no database); that is logged and the listener stays.
            LantavexCommunication.Start(new IPEndPoint(IPAddress.Loopback, 0));
            try
            {
                Assert.Empty(LantavexCommunication.GetAllControllersInfos());
            }
            finally
            {
                LantavexCommunication.Stop();
            }
        }

        [Fact]
        public void DoorOpenIntervalsTakeTheFirstSevenWindowsOfTheWeek()
        {
            // Eight shifts are created with i running from 7 down to 0, and weekday is i % 7, so i
            // = 7 and i = 0 both fall on weekday 0. Only i = 7 gets 6 + 7/7 = 7 hours as its
            // start, and every other shift starts at 6 hours.
            var shifts = Enumerable.Range(0, 8).Reverse().Select(i => new shift
            {
                weekday = (EnumDay)(i % 7),
                minfromtime = TimeSpan.FromHours(6 + i / 7),
                maxtotime = TimeSpan.FromHours(18),
            });

            var doi = ControllerInfo.ToDoorOpenIntervals(shifts);

            // Only seven intervals are kept, sorted by weekday and then by start. Both weekday-0
            // intervals come first, at 360 minutes (6 h) and 420 minutes (7 h), and weekday 6 is
            // the one dropped.
            Assert.Equal(7, doi.cnt);
            Assert.Equal(new byte[] { 0, 0, 1, 2, 3, 4, 5 }, doi.intervals.Select(i => i.weekday));
            Assert.Equal(360, doi.intervals[0].from);
            Assert.Equal(420, doi.intervals[1].from);
            // The end is 18 h, which is 1080 minutes.
            Assert.Equal(1080, doi.intervals[0].to);
            // This serializes to two bytes of count plus five bytes per interval: 2 + 35 = 37.
            Assert.Equal(2 + 7 * 5, doi.StructureToByteArray().Length);
        }

        [Fact]
        public void ElvisFrameEscapesReservedBytesAndCarriesItsCrc()
        {
            // Service code 25 is the escape byte itself, so the frame must escape it.
            var frame = new ELVIsSetImmediateRFSendMessage().AsBytes().ToArray();

            // The frame starts with 1 and ends with 2, and no 1, 2 or 3 may occur between them, so
            // those bytes must arrive escaped.
            Assert.Equal(1, frame.First());
            Assert.Equal(2, frame.Last());
            var inner = frame.Skip(1).Take(frame.Length - 2).ToArray();
            Assert.DoesNotContain(inner, b => b == 1 || b == 2 || b == 3);

            // Length byte, escaped header and data, then the two CRC bytes escaped one by one.
            var body = inner.Take(inner[0]).ToArray();
            var crcbytes = Unescape(inner.Skip(inner[0]));
            Assert.Equal(2, crcbytes.Length);
            // The CRC is sent high byte first.
            var crc = (ushort)(crcbytes[0] << 8 | crcbytes[1]);
            Assert.True(ELVIsHelpers.CheckCRC(body, crc));
            Assert.False(ELVIsHelpers.CheckCRC(body, (ushort)(crc ^ 1)));

            var header = new ELVIsHeader(Unescape(body));
            Assert.Equal(ELVIsServiceCode.SetImmediateRFSend, header.servicecode);
            Assert.Equal(ELVIsHeader.BROADCASTTARGET, header.target);
        }

        /// <summary>
        /// 0x19 is the escape byte. The byte after it is kept as is if it is 0x19, otherwise 0x30
        /// is subtracted, so 0x19 0x31 gives 0x01.
        /// </summary>
        static byte[] Unescape(IEnumerable<byte> data)
        {
            var res = new List<byte>();
            bool esc = false;
            foreach (var b in data)
            {
                if (esc) res.Add(b == 0x19 ? b : (byte)(b - 0x30));
                else if (b != 0x19) res.Add(b);
                // An escaped 0x19 does not start a new escape, so 0x19 0x19 decodes to a single
                // 0x19.
                esc = !esc && b == 0x19;
            }
            return res.ToArray();
        }
    }
}
