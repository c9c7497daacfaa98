/*
 * Holds four one-byte buzzer settings in declared order with no padding (4 bytes) for binary
 * transfer, and they can also be serialized by data contract.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace Csbehere.Arduino
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [DataContract]
    public struct BuzzerInfo
    {
        [DataMember]
        public byte rejectedsignal;
        [DataMember]
        public byte allowedsignal;
        [DataMember]
        public byte corruptedsignal;
        [DataMember]
        public byte unknownsignal;
    }
}
