/*
 * Gives serial-port readers a shared disposing flag and a port open that retries until it
 * succeeds, the flag is set, or the attempts run out. If the flag is already set, it returns
 * without opening and without an error.
 */
using System;
using System.IO.Ports;
using System.Threading.Tasks;

namespace Csbehere.Utils.ChipReaders
{
    class ChipReaderAnc
    {
        protected bool disposing = false;

        protected async System.Threading.Tasks.Task OpenPortIfNotDisposing(SerialPort s, int attempts = 30)
        {
            while (!disposing)
            {
                try
                {
                    s.Open();
                    if (!s.IsOpen)
                        throw new ApplicationException("open succeeded, but not open?!");
                    break;
                }
                catch
                {
                    // With the default 30, the port is tried 30 times with 10 ms between tries,
                    // and the last failure is rethrown.
                    if (--attempts > 0)
                        await Task.Delay(10);
                    else
                        throw;
                }
            }
        }
    }
}
