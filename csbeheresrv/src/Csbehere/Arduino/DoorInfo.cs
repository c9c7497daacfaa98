/*
 * Holds three unsigned 16-bit open times, packed into 6 bytes in declared order, that can also be
 * serialized by data contract.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace Csbehere.Arduino
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [DataContract]
    public struct DoorInfo
    {
        [DataMember] public ushort opentime1;
        [DataMember] public ushort opentime2;
        [DataMember] public ushort opentime3;
    }

}
