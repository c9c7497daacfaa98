using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading.Tasks;

namespace Csbehere.Arduino
{
    /// <summary>
    /// Talks to a controller on its USB serial port. A message is the function byte, the payload
    /// length and the payload; the controller answers with the same function byte, a length and
    /// its data.
    /// </summary>
    public class ArduinoInteractor
    {
        /// <summary>
        /// Firmware version this application is written for.
        /// </summary>
        public const byte currentversion = 12;

        public const byte GET_PUBEEPROM = 0x81;
        public const byte SET_PUBEEPROM = 0x82;
        public const byte GET_VERSION = 0x83;
        public const byte GET_SERIAL = 0x84;

        readonly string portname;

        public ArduinoInteractor(string portname)
        {
            this.portname = portname;
        }

        /// <summary>
        /// Sends one message and waits at most timeout ms for its reply; returns the reply payload.
        /// </summary>
        public Task<byte[]> Request(byte func, IEnumerable<byte> payload, int timeout = 3000)
        {
            return Task.Run(() => {
                using (SerialPort sp = new SerialPort(portname, 9600) { ReadTimeout = timeout, WriteTimeout = timeout }) {
                    try {
                        sp.Open();
                    } catch (Exception e) {
                        throw new Csbehere.Modules.Controllers.CouldNotOpenPortException(portname, e);
                    }
                    byte[] data = payload?.ToArray() ?? new byte[0];
                    byte[] msg = new byte[] { func, (byte)data.Length }.Concat(data).ToArray();
                    sp.Write(msg, 0, msg.Length);
                    List<byte> seen = new List<byte>();
                    try {
                        while (seen.Count < 2 || seen.Count < 2 + seen[1])
                            seen.Add((byte)sp.ReadByte());
                    } catch (TimeoutException) {
                        throw new ArduinoReadException(seen.ToArray());
                    }
                    if (seen[0] != func)
                        throw new ArduinoReadException(seen.ToArray());
                    return seen.Skip(2).ToArray();
                }
            });
        }
    }

    /// <summary>
    /// The controller did not answer as expected; BytesSeen holds whatever arrived.
    /// </summary>
    public class ArduinoReadException : Exception
    {
        public byte[] BytesSeen { get; }

        public ArduinoReadException(byte[] bytesSeen) : base("Unexpected reply: " + BitConverter.ToString(bytesSeen))
        {
            BytesSeen = bytesSeen;
        }
    }
}

namespace Csbehere.Modules.Controllers
{
    public class CouldNotOpenPortException : Exception
    {
        public CouldNotOpenPortException(string portname, Exception inner) : base($"Port {portname}: {inner.Message}", inner) { }
    }
}
