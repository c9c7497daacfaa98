using System;
using System.Runtime.InteropServices;
using Csbehere.Arduino;
using Csbehere.Utils;

namespace csbeheresrv
{
    /// <summary>
    /// The public EEPROM block of a controller as GET_/SET_PUBEEPROM carry it: network settings,
    /// door times and buzzer signals, packed in field order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PubData
    {
        public byte version;
        public byte dhcp;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] myip;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] serverip;
        public UInt16 serverport;
        public UInt16 resettimeout;
        public DoorInfo Door;
        public byte isreverselock;
        public BuzzerInfo Buzzer;

        /// <summary>
        /// An erased EEPROM reads as all 0x00 or all 0xFF; such a block holds no settings.
        /// </summary>
        public bool valid => version != 0x00 && version != 0xFF;

        /// <summary>
        /// A reply shorter than the block gives an invalid (empty) block.
        /// </summary>
        public static PubData FromBytes(byte[] bytes)
        {
            if (bytes == null || bytes.Length < Marshal.SizeOf<PubData>())
                return new PubData();
            return bytes.ByteArrayToStructure<PubData>();
        }
    }
}
