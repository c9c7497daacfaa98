// Stand-in for the Cutter reader protocol library: a packet as the listener frames it.
using System;
using System.IO;

namespace CutterProtocol2.Types
{
    /// <summary>
    /// One request or answer: destination and source device numbers, request code and data.
    /// On the wire: destination u16, source u16, request byte, data length u16, data (little endian).
    /// </summary>
    public class Packet
    {
        public ushort DestinationDevice { get; set; }
        public ushort SourceDevice { get; set; }
        public byte Request { get; set; }
        public byte[] Data { get; set; } = new byte[0];

        /// <summary>
        /// The connection the packet came in on; its answer goes back there.
        /// </summary>
        internal object Origin { get; set; }

        /// <summary>
        /// An answer from device <paramref name="source"/> to the sender of this packet.
        /// </summary>
        public Packet MakeResponse(ushort source, byte request, byte[] data) =>
            new Packet { DestinationDevice = SourceDevice, SourceDevice = source, Request = request, Data = data ?? new byte[0], Origin = Origin };

        public byte[] ToBytes()
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write(DestinationDevice);
            w.Write(SourceDevice);
            w.Write(Request);
            w.Write(checked((ushort)Data.Length));
            w.Write(Data);
            return ms.ToArray();
        }

        /// <summary>
        /// Reads one packet; null at the end of the stream.
        /// </summary>
        public static Packet Read(BinaryReader r)
        {
            byte[] head = r.ReadBytes(7);
            if (head.Length < 7) return null;
            var p = new Packet
            {
                DestinationDevice = BitConverter.ToUInt16(head, 0),
                SourceDevice = BitConverter.ToUInt16(head, 2),
                Request = head[4],
            };
            int len = BitConverter.ToUInt16(head, 5);
            p.Data = r.ReadBytes(len);
            return p.Data.Length == len ? p : null;
        }
    }
}
