// Stand-in for PCSC.Monitoring: watching readers for inserted cards; with no readers attached no card is reported.
using System;

namespace PCSC.Monitoring
{
    public class CardStatusEventArgs : EventArgs
    {
        public CardStatusEventArgs(string readerName) { ReaderName = readerName; }

        public string ReaderName { get; }
    }

    public delegate void CardInsertedEvent(object sender, CardStatusEventArgs e);

    public interface ISCardMonitor : IDisposable
    {
        event CardInsertedEvent CardInserted;
        void Start(string[] readerNames);
    }

    public class MonitorFactory
    {
        public static MonitorFactory Instance { get; } = new MonitorFactory();

        public ISCardMonitor Create(SCardScope scope) => new Monitor();

        private sealed class Monitor : ISCardMonitor
        {
            public event CardInsertedEvent CardInserted;

            public void Start(string[] readerNames)
            {
                // Any reader name makes this stub throw, since it knows no readers; the library's
                // monitor watches the named readers instead.
                if (readerNames == null || readerNames.Length > 0) throw new InvalidOperationException("Unknown reader.");
            }

            public void Dispose() { }
        }
    }
}
