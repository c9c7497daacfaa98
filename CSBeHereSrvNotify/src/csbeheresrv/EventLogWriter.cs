/*
 * Writes Error and Information entries to the Application log under one fixed source, which is
 * created on first use; one shared lock serializes creation and every write.
 */
using System;
using System.Diagnostics;
namespace csbeheresrv
{
    static class EventLogWriter
    {
        const string sSource="CSBeHere Server";
        static readonly object @lock = new object();

        public static void EnsureEventSource()
        {
            lock (@lock)
            {
                if(!EventLog.SourceExists(sSource))
                {
                    EventLog.CreateEventSource(sSource, "Application");
                }
            }
        }
        /// <summary>
        /// Runs before any member is used, so the source exists before the first write.
        /// </summary>
        static EventLogWriter()
        {
            EnsureEventSource();
        }

        public static void WriteError(string err)
        {
            lock(@lock)
            {
                EventLog.WriteEntry(sSource, err, EventLogEntryType.Error, 1, 1);
            }
        }
        public static void WriteInfo(string err)
        {
            lock (@lock)
            {
                EventLog.WriteEntry(sSource, err, EventLogEntryType.Information, 1, 1);
            }
        }

        public static void WriteException(Exception e, string baseMessage = null)
        {
            // The base message gets no separator, and each message in the inner-exception chain is
            // followed by a newline: "Failed: " with outer A and inner B gives "Failed: A\nB\n".
            string s=baseMessage??string.Empty;
            for(Exception f=e;f!=null;f=f.InnerException)
            {
                s += f.Message + "\n";
            }
            WriteError(s);
        }

    }
}
