/*
 * Runs a database cleanup of unauthorized vacations on a timer. The first run comes about one
 * millisecond after EnsureRunning and later runs every minute. Exceptions go to the event log and
 * the exception log, so the timer keeps firing.
 */
using JalnoTro;
using MilaLio.Logging;
using System;
using System.Threading;

namespace csbeheresrv.Licensing
{
    static class VacationDeleting
    {
        static Timer timer;

        public static void EnsureRunning()
        {
            // Later calls find the timer already set and do nothing.
            if (timer == null)
            {
                var newtimer = new Timer(_ => DeleteVacations());
                newtimer.Change(TimeSpan.FromMilliseconds(1), TimeSpan.FromMinutes(1));
                timer = newtimer;
            }
        }

        static void DeleteVacations()
        {
            try
            {
                using (var db = new CsbehereDbContext())
                {
                    db.deleteunauthorizedvacations();
                }
            }
            catch (Exception e)
            {
                EventLogWriter.WriteException(e, "Vacation deletion failed: ");
                ExceptionLogging.LogHandledException(e, true);
            }
        }
    }
}
