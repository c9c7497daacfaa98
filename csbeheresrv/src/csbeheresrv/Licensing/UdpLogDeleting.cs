/*
 * Runs a database cleanup of old UDP log data on a timer. The first run comes about one
 * millisecond after EnsureRunning and later runs once a day. Any failure is logged instead of
 * escaping the timer thread.
 */
using JalnoTro;
using MilaLio.Logging;
using System;
using System.Threading;

namespace csbeheresrv.Licensing
{
    class UdpLogDeleting
    {
        /// <summary>
        /// Kept in a static field so the timer stays referenced and is not garbage collected.
        /// </summary>
        static Timer timer;

        public static void EnsureRunning()
        {
            if (timer == null)
            {
                var newtimer = new Timer(_ => DeleteUdpLog());
                newtimer.Change(TimeSpan.FromMilliseconds(1), TimeSpan.FromDays(1));
                timer = newtimer;
            }
        }

        static void DeleteUdpLog()
        {
            try
            {
                using (var db = new CsbehereDbContext())
                {
                    db.deleteoldudpdata();
                }
            }
            catch (Exception e)
            {
                EventLogWriter.WriteException(e, "Vacation old udp log failed: ");
                ExceptionLogging.LogHandledException(e, true);
            }
        }
    }
}
