// Stand-in for PCSC's ContextFactory: this machine has no smart-card readers, so the context lists none and
// connecting to a reader fails as with an unknown reader.
using System;

namespace PCSC
{
    public class ContextFactory
    {
        public static ContextFactory Instance { get; } = new ContextFactory();

        public ISCardContext Establish(SCardScope scope) => new NoReaderContext();

        private sealed class NoReaderContext : ISCardContext
        {
            public string[] GetReaders() => new string[0];

            public ICardReader ConnectReader(string readerName, SCardShareMode mode, SCardProtocol preferredProtocol)
                => throw new InvalidOperationException("Unknown reader: " + readerName);

            public void Dispose() { }
        }
    }
}
