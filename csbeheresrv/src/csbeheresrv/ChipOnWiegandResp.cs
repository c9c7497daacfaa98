/*
 * Packed reply made of a UDPHeader followed by a one-byte Boolean allowed flag.
 */
using System.Runtime.InteropServices;
using MilaLio.Utils;

namespace csbeheresrv
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct ChipOnWiegandResp
    {
        public UDPHeader header;
        [MarshalAs(UnmanagedType.U1)]
        public bool allowed;
    }
}
