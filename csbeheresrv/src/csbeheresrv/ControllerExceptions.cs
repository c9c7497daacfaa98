using System;

namespace csbeheresrv
{
    /// <summary>
    /// A controller request that failed, was refused or timed out.
    /// </summary>
    public class ArduinoCommunicationException : Exception
    {
        public ArduinoCommunicationException(string message) : base(message) { }
    }

    /// <summary>
    /// The controller has not (yet) sent anything to this server, so its address is unknown.
    /// </summary>
    public class ControllerNotConnectedException : Exception
    {
        public ControllerNotConnectedException(string message) : base(message) { }
    }
}
