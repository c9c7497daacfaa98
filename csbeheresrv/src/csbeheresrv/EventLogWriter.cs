using System;
using System.Diagnostics;

namespace csbeheresrv
{
  //zapisuje udalosti do Windowsich logu
  internal static class EventLogWriter
  {
    private const string sSource = "CSBeHere Server";
    private static readonly object @lock = new object();

    /// <summary>
    /// Vyždaduje konto s administrátorskymi právy(jenom poprvé)
    /// </summary>
    public static void EnsureEventSource()
    {
      lock (@lock)
      {
        // Creating a source needs admin rights, so the first run must be elevated or every logging
        // call fails here.
        if (!EventLog.SourceExists(sSource))
        {
          EventLog.CreateEventSource(sSource, "Application");
        }
      }
    }

    /// <summary>
    /// Runs on first use of any member, so the very first log call can throw a type initialization
    /// exception.
    /// </summary>
    static EventLogWriter()
    {
      EnsureEventSource();
    }

    /// <summary>
    /// Zapíše chybovou hlášku do logu
    /// </summary>
    /// <param name="err">text chyby</param>
    public static void WriteError(string err)
    {
      lock (@lock)
      {
        EventLog.WriteEntry(sSource, err, EventLogEntryType.Error, 1, 1);
      }
    }

    /// <summary>
    /// Zapíše informační hlášku do logu
    /// </summary>
    /// <param name="err">text informace</param>
    public static void WriteInfo(string err)
    {
      lock (@lock)
      {
        EventLog.WriteEntry(sSource, err, EventLogEntryType.Information, 1, 1);
      }
    }

    /// <summary>
    /// Zapíše do logu zprávy výjimky včetně všech vnořených výjimek
    /// </summary>
    /// <param name="e">Vyhozená výjimka</param>
    /// <param name="baseMessage">Počáteční chybová hláška</param>
    public static void WriteException(Exception e, string baseMessage = null)
    {
      string msg = baseMessage ?? String.Empty;
      // Walks the whole InnerException chain, one message per line, after the optional prefix.
      for (Exception ie = e; ie != null; ie = ie.InnerException)
        msg = msg + ie.Message + "\n";
      WriteError(msg);
    }
  }
}
