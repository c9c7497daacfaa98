using System.Runtime.InteropServices;

namespace MilaLio.Utils
{
    /// <summary>
    /// Replay counters of a controller message: the controller's restart count, its message
    /// counter and the server's UDP and TCP counters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Nonce
    {
        public ushort restart;
        public uint ard_msg;
        public uint srv_udp;
        public uint srv_tcp;
    }
}
