// Stand-in for PCSC's ISCardContext and ICardReader: a connection to the smart-card service and to one reader.
using System;

namespace PCSC
{
    public interface ISCardContext : IDisposable
    {
        string[] GetReaders();
        ICardReader ConnectReader(string readerName, SCardShareMode mode, SCardProtocol preferredProtocol);
    }

    public interface ICardReader : IDisposable
    {
        int Transmit(byte[] sendBuffer, byte[] receiveBuffer);
    }
}
