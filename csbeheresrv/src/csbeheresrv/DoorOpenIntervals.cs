/*
 * Packed block of a 16-bit count followed by an array marshalled as exactly seven DoorOpenInterval
 * slots, whatever cnt holds.
 */
using System;
using System.Runtime.InteropServices;
using Lantavex.Base;

namespace csbeheresrv
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct DoorOpenIntervals
    {
        public UInt16 cnt;                                                        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public DoorOpenInterval[] intervals;
    }
}
