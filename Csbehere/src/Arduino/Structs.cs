/*
 * Declares two byte-packed structs whose fields lie back to back with no padding, so BuzzerInfo
 * spans four bytes and DoorInfo six.
 */
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace Csbehere.Arduino
{
    /// <summary>
    /// Pack = 1 fixes every field offset, so inserting or reordering fields shifts every later
    /// byte.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BuzzerInfo
    {
        [DataMember]
        public byte rejectedsignal; //uint8_t

        [DataMember]
        public byte allowedsignal; //uint8_t

        [DataMember]
        public byte corruptedsignal; //uint8_t

        [DataMember]
        public byte unknownsignal; //uint8_t
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DoorInfo
    {
        [DataMember]
        public ushort opentime1;

        [DataMember]
        public ushort opentime2;

        [DataMember]
        public ushort opentime3;
    };
}
