using System;

namespace CalteTo
{
    /// <summary>
    /// A passage written by the server with the given id (ServerId names the server connection).
    /// </summary>
    public class AuthenticationEventArgs : EventArgs
    {
        public string ServerId { get; }
        public int AuthenticationID { get; }

        public AuthenticationEventArgs(string serverId, int authenticationId)
        {
            ServerId = serverId;
            AuthenticationID = authenticationId;
        }
    }

    public class SignalEventArgs : EventArgs
    {
        public string ServerId { get; }
        public int SignalID { get; }

        public SignalEventArgs(string serverId, int signalId)
        {
            ServerId = serverId;
            SignalID = signalId;
        }
    }

    public class DoorOpeningEventArgs : EventArgs
    {
        public string ServerId { get; }
        public int DoorOpeningID { get; }

        public DoorOpeningEventArgs(string serverId, int doorOpeningId)
        {
            ServerId = serverId;
            DoorOpeningID = doorOpeningId;
        }
    }

    /// <summary>
    /// A text message from the server, or the text of a connection error.
    /// </summary>
    public class OtherEventArgs : EventArgs
    {
        public string ServerId { get; }
        public string Message { get; }

        public OtherEventArgs(string serverId, string message)
        {
            ServerId = serverId;
            Message = message;
        }
    }
}
