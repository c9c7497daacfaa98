/*
 * Packed wire layouts for state, time-sync, corrupted-read and result-code messages, plus pass
 * codes. Pack = 1 puts each field right after the one before it, with no padding.
 */
using System;
using System.Runtime.InteropServices;

namespace csbeheresrv
{
    /// <summary>
    /// Four 32-bit fields followed by two 16-bit counts make 20 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SdStateData
    {
        public UInt32 auth_firsttimefail;
        public UInt32 auth_lasttimefail;

        public UInt32 door_firsttimefail;
        public UInt32 door_lasttimefail;

        public UInt16 auth_failcount;
        public UInt16 door_failcount;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct TimeSyncPacket
    {
        public UInt32 current_time;
        public UInt32 fraction_ms;
    }

    /// <summary>
    /// Two bytes, two floats and a 64-bit value make 18 bytes with no padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct WriteCorrupted
    {
        public byte gate;
        public byte bitCount;

        public float std;
        public float mean;
        public UInt64 rawData;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct ResultCodeResp
    {
        public byte Func;
        public byte Code;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct ResultCodes
    {
        [MarshalAs(UnmanagedType.U1)]
        public byte Operation;
        [MarshalAs(UnmanagedType.U1)]
        public byte Code;
    }

    enum PassCode
    {
        Rejected = 0x01,
        /// <summary>
        /// Accepted differs from Rejected only in the 0x80 bit.
        /// </summary>
        Accepted = 0x81
    }
}
