/*
 * Packed wire layouts (Pack = 1, no padding) for messages exchanged with ELVIs devices, plus their
 * service codes and a client-disconnect callback type. Byte sizes are the sums of the fields:
 * ChipOnMIVEZO 5, DoorStateReq 5, ChipOnWiegandFull 20, ChipOnWiegandFullWAct 21, ChipOnWiegand26
 * 12.
 */
using System;
using System.Runtime.InteropServices;

namespace csbeheresrv
{
    enum ELVIsServiceCode
    {
        SetRTCCurrentTime = 2,
        SetImmediateRFSend = 25,
        RecordedMeal = 193,
        RecordedPass = 194,
        CurrentPass = 0xFC,
        NoOldRecords = 0xFD,
        DeviceReset =  0xFE
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct ChipOnMIVEZO
    {
        public Byte gate;
        public UInt32 chipid;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct HeartBeatReq
    {
        public Byte type;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct FaultReq
    {
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 time;
        public Byte type;
        /// <summary>
        /// LPStr marshals the message as a pointer to a separate ANSI string, so the marshalled
        /// struct holds only the pointer, not the text.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public String message;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct DoorStateReq
    {
        public Byte state;
        public UInt32 time;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct ChipOnWiegandFull
    {
        public Byte gate;
        /// <summary>
        /// Always 10 bytes when marshalled; chipidlength is carried separately after it.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public Byte[] chipid;
        public Byte chipidlength;
        public Single meanDt;
        public Single bitStd;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct ChipOnWiegandFullWAct
    {
        public Byte gate;
        /// <summary>
        /// The extra activity byte shifts every later field one byte compared with
        /// ChipOnWiegandFull.
        /// </summary>
        public Byte activity;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public Byte[] chipid;
        public Byte chipidlength;
        public Single meanDt;
        public Single bitStd;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct ChipOnWiegand26
    {
        public Byte gate;
        /// <summary>
        /// A fixed 3-byte id with no length field.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public Byte[] chipid;
        public Single meanDt;
        public Single bitStd;
    }

    delegate void ClientDisconnectedDelegate(ELVIsClient client);
}
