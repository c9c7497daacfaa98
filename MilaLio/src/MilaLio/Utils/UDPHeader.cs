using System.Runtime.InteropServices;

namespace MilaLio.Utils
{
    /// <summary>
    /// Header of a controller UDP message. The digest comes first: it covers every byte after
    /// itself, the payload included.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct UDPHeader
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[] digest;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] serialnr;
        public ushort Length;
        public byte Func;
        public Nonce Nonce;
    }
}
