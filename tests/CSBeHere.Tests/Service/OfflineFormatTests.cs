/*
 * Tests the binary formats used for offline authorization. KeyIntervalCollection collects time
 * windows per key and door, then serializes them into sorted key tables plus one shared interval
 * blob. Metadata turns the blob and tables into a header carrying the data epoch and a hash.
 * Device log bytes are read back as W26LogEntry records. IntervalsAt decodes one interval list of
 * the blob for the assertions.
 */
extern alias srv;
using System;
using System.Linq;
using Csbehere.Utils;
using srv::csbeheresrv.OfflineAuthorization;
using JalnoTro;
using Xunit;

namespace CSBeHere.Tests.Service
{
    public class OfflineFormatTests
    {
        // One interval list of the blob: a ushort count, then (from, to) in minutes after the epoch.
        static (int from, int to)[] IntervalsAt(byte[] blob, int offset) =>
            Enumerable.Range(0, BitConverter.ToUInt16(blob, offset))
                .Select(i => (BitConverter.ToUInt16(blob, offset + 2 + 4 * i), (int)BitConverter.ToUInt16(blob, offset + 4 + 4 * i)))
                .Select(t => ((int)t.Item1, t.Item2)).ToArray();

        [Fact]
        public void KeyTablesAndIntervalsAreWrittenAndReadBack()
        {
            var epoch = new DateTime(2026, 1, 5, 8, 0, 30);
            var a = new personkey { wiegand26code = new byte[] { 0x10, 0x20, 0x30 }, viscode = new byte[] { 1, 2, 3, 4 } };
            var b = new personkey { wiegand26code = new byte[] { 0x01, 0x02, 0x03 } };
            var c = new KeyIntervalCollection(epoch);
            // Key a gets two overlapping windows on door 0, from 1 to 3 hours and from 2 to 5
            // hours. They come back merged as one interval, (60, 300) minutes.
            c.Add(a, OfflineConstants.Door0Pin, epoch.AddHours(1), epoch.AddHours(3));
            c.Add(a, OfflineConstants.Door0Pin, epoch.AddHours(2), epoch.AddHours(5));
            // With no from or to, key b's interval on door 1 spans the full ushort range, (0,
            // 65535).
            c.Add(b, OfflineConstants.Door1Pin, null, null);

            c.Serialize(new (Func<personkey, byte[]>, int)[] { (k => k.wiegand26code, 1000), (k => k.viscode, 1000) }, 1000, out var keys, out var intervals);

            // Wiegand table: 7-byte entries sorted by key; key b has rights on door 1 only, a on door 0.
            Assert.Equal(14, keys[0].Length);
            Assert.Equal(b.wiegand26code, keys[0].Take(3));
            Assert.Empty(IntervalsAt(intervals, BitConverter.ToUInt16(keys[0], 3)));
            Assert.Equal(new[] { (0, 65535) }, IntervalsAt(intervals, BitConverter.ToUInt16(keys[0], 5)));
            Assert.Equal(a.wiegand26code, keys[0].Skip(7).Take(3));
            Assert.Equal(new[] { (60, 300) }, IntervalsAt(intervals, BitConverter.ToUInt16(keys[0], 10)));
            // MIVEZO table: b has no code and is left out.
            Assert.Equal(a.viscode, keys[1].Take(4));
            // Each viscode entry is a 4-byte key plus two offsets, so one entry is 8 bytes.
            Assert.Equal(8, keys[1].Length);

            var metadata = new Metadata(c.DataEpoch, intervals, keys[0], keys[1]);
            var header = metadata.Serialize().ToArray();
            // The 40-byte header holds the epoch seconds as an Int64 at byte 0 and the 20-byte
            // hash at byte 16. Bytes 8 to 15 are not asserted here.
            Assert.Equal(40, header.Length);
            Assert.Equal((long)(c.DataEpoch - OfflineConstants.ClockEpoch).TotalSeconds, BitConverter.ToInt64(header, 0));
            Assert.Equal(metadata.Hash, header.Skip(16).Take(20));
        }

        [Fact]
        public void LogRecordsAreReadBackFromDeviceBytes()
        {
            // The log record is laid out as a gate byte, a 3-byte key, uint seconds, a result byte
            // and a ushort, 11 bytes in all. 86400 + 3600 seconds is one day and one hour, which
            // the expected Time reflects.
            var bytes = new byte[] { 2, 0x10, 0x20, 0x30 }.Concat(BitConverter.GetBytes(86400u + 3600)).Concat(new byte[] { 3 }).Concat(BitConverter.GetBytes((ushort)7)).ToArray();

            var entry = bytes.InterpretAs<W26LogEntry>().Single();

            Assert.Equal(2, entry.gate);
            Assert.Equal(new byte[] { 0x10, 0x20, 0x30 }, entry.Key);
            Assert.Equal(new DateTime(2000, 1, 2, 1, 0, 0), entry.Time);
            Assert.Equal(3, entry.result);
        }
    }
}
