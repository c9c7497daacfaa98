/*
 * Copies a controller record from either the WCF reference type or the gRPC message into one
 * read-only object. Both constructors convert the address, time and SD state into shared types.
 */
using System;
using System.Net;

namespace CalteTo
{
    /// <summary>
    /// A controller connected to the server, as either the WCF or the gRPC service reports it.
    /// </summary>
    public class ControllerInfo
    {
        public IPEndPoint EndPoint { get; }
        public uint LastMessage { get; }
        public DateTime? LastMessageTime { get; }
        public string Name { get; }
        public byte[] SerialNr { get; }
        public ArduinoSdState SdState { get; }
        public bool HasData { get; }
        public bool? IsVis { get; }

        public ControllerInfo(CSBeHereAccessReference.ControllerInfo ci)
        {
            // A null ip gives a null EndPoint. Otherwise IPAddress takes the 4- or 16-byte array,
            // and any other length throws.
            EndPoint = ci.ip == null ? null : new IPEndPoint(new IPAddress(ci.ip), ci.port);
            LastMessage = ci.lastmsg;
            LastMessageTime = ci.lastmsgtime;
            Name = ci.name;
            SerialNr = ci.serialnr;
            // The SD state is matched by member name, not numeric value. A name missing from
            // ArduinoSdState makes Enum.Parse throw.
            SdState = (ArduinoSdState)Enum.Parse(typeof(ArduinoSdState), ci.sdstate.ToString());
            HasData = ci.hasdata;
            IsVis = ci.isvis;
        }

        public ControllerInfo(LantaVex.BeHere.ControllerInfo ci)
        {
            // An empty Ip byte string stands for no address here, as the null array does on the
            // WCF side.
            EndPoint = ci.Ip.IsEmpty ? null : new IPEndPoint(new IPAddress(ci.Ip.ToByteArray()), ci.Port);
            LastMessage = ci.Lastmsg;
            // The Timestamp becomes a UTC DateTime and is then shifted to local time. A missing
            // timestamp stays null.
            LastMessageTime = ci.Lastmsgtime?.ToDateTime().ToLocalTime();
            Name = ci.Name;
            SerialNr = ci.Serialnr.ToByteArray();
            SdState = (ArduinoSdState)Enum.Parse(typeof(ArduinoSdState), ci.Sdstate.ToString());
            HasData = ci.Hasdata;
            IsVis = ci.Isvis;
        }
    }
}
