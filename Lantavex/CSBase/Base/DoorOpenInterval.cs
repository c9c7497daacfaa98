using System;
using System.Runtime.InteropServices;

namespace Lantavex.Base
{
    /// <summary>
    /// One daily window in which a door stays unlocked: the weekday (0 = Monday) and the start and
    /// end in minutes after midnight. Packed to 5 bytes for the controller.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DoorOpenInterval
    {
        public byte weekday;
        public UInt16 from;
        public UInt16 to;
    }
}
