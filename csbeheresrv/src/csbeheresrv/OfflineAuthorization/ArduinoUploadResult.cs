/*
 * Byte codes and packed headers of a binary message protocol: operation codes, request block
 * flags, response block types, auth data chunk kinds, and three file headers that share one field
 * layout.
 */
using System;
using System.Runtime.InteropServices;

namespace csbeheresrv.OfflineAuthorization
{
   public enum ArduinoUploadResult : int
    {
        Uptodate = 1,
        Success = 2,
        /// <summary>
        /// DeviceReset has the same value 1 as Uptodate, so the two results cannot be told apart at
        /// run time.
        /// </summary>
        DeviceReset = Uptodate,
    }

    enum Operation : byte
    {
        None = 0x00,
        AcceptAuths = 0x01,
        AcceptAuthLogs = 0x02,
        DeleteAuthLog = 0x03,

        GetAuthsHash = 0x21
    }

    [Flags]
    enum RequestBlockType : byte
    {
        Authentications = 0b00000001,
        DoorStates = 0b00000010,
    }

    enum ResponseBlockType : byte
    {
        W26Authentications = 0x01,
        DoorStates = 0x02,
        MIVEZOAuthentications = 0x03,

        /// <summary>
        /// None of the three block types above uses the 0x04 bit, so 0x01 | 0x04 gives 0x05, which
        /// differs from every listed value.
        /// </summary>
        ReadingFailed_ToBeORed = 0x04
    }

    enum AuthDataType : byte
    {
        MetaData = 0x01,
        KeysChunk = 0x02,
        IntervalsChunk = 0x03,
        MIVEZOKeysChunk = 4
    }

    /// <summary>
    /// Pack = 1 leaves no padding, so each header is three bytes followed by a four-byte id, seven
    /// bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct AuthFileSentResponseHeader
    {
        internal byte _verison;
        internal byte has_more;
        internal ResponseBlockType block_type;
        internal UInt32 file_id;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct DeleteAuthFileRequestHeader
    {
        internal byte _verison;
        internal byte _has_more;
        internal RequestBlockType block_type;
        internal UInt32 file_id;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct SendAuthFileRequestHeader
    {
        internal byte _verison;
        internal byte _has_more;
        internal RequestBlockType block_type;
        internal UInt32 _file_id;
    }
}
