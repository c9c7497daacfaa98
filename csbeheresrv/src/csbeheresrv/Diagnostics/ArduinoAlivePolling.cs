/*
 * Watches controllers on a timer and reports each one that has been silent too long. A report goes
 * to a bug tracker after a fixed threshold and by email after a threshold read from the database.
 * StartPolling records the start time, registers two database-monitor callbacks that only set
 * state, and starts the timer. Poll reads that state on each tick. The cached email threshold is
 * guarded by _MailReportLock and reset by one callback, while the other callback makes the next
 * Poll reload controller infos. Each controller's IsResponding flags are cleared after a report so
 * the same silence is not reported on every tick.
 */
using MilaLio;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace csbeheresrv.Diagnostics
{
    static class ArduinoAlivePolling
    {
        static System.Threading.Timer Timer;
        static DateTime StartTime;

        /// <summary>
        /// Base period from which the bug-tracker threshold below is derived.
        /// </summary>
        static readonly TimeSpan HeartBeatInterval = TimeSpan.FromSeconds(30);

        /// <summary>
        /// After this amount of time passed since not receiving last message, try to report it to the bug tracker
        /// Must be at least 2*HeartBeatInterval
        /// </summary>
        static readonly TimeSpan BTReportThreshold = TimeSpan.FromTicks(HeartBeatInterval.Ticks * 3); // 3* ~ 1.5 min

        static object _MailReportLock = new object();
        /// <summary>
        /// Null means not loaded yet; the getter fills it from the globals row, and the monitor
        /// callback in StartPolling resets it to null so the next read picks up a changed setting.
        /// </summary>
        static TimeSpan? _MailReportThreshold;
        /// <summary>
        /// After this amount of time passed since not receiving last message, and BTReportThreshold was already exceeded,
        /// report the status every MailReportThreshold time via older email reporting
        /// </summary>
        public static TimeSpan MailReportThreshold
        {
            get
            {
                lock (_MailReportLock)
                {
                    if (_MailReportThreshold == null)
                    {
                        using (var db = new JalnoTro.CsbehereDbContext())
                        {
                            // Single throws unless exactly one globals row exists; in Poll that
                            // exception is not caught per controller, so it reaches the outer
                            // catch and ends that tick's loop.
                            _MailReportThreshold = TimeSpan.FromSeconds(db.csbehereglobals.Single().controllerofflinenotificationtimeout_secs);
                        }
                    }
                    return _MailReportThreshold.Value;
                }
            }
        }

        /// <summary>
        /// Set by a database-monitor callback and cleared by Poll only after the controller infos
        /// were reloaded, so a failed reload is tried again on the next tick.
        /// </summary>
        static bool ShouldUpdateControllerInfo = false;

        internal static void StartPolling(TimeSpan pollRate)
        {
            // A second call leaves the existing timer, callbacks and StartTime untouched.
            if (Timer != null)
                return;
            // Controllers with no last message time are measured from this moment, so none of them
            // is reported before the threshold has passed since start.
            StartTime = DateTime.Now;

            Csbehere.commoncs.DBStateMonitor.MonitorSomeGlobalFields(new Lantavex.Base.WeakAction(() =>
            {
                lock(_MailReportLock)
                    _MailReportThreshold = null;
            }));

            Csbehere.commoncs.DBStateMonitor.MonitorReportNotRespondingOrNotifyIfOffline(new Lantavex.Base.WeakAction(() =>
            {
                ShouldUpdateControllerInfo = true;
            }));

            // The first tick fires one pollRate after this call, then every pollRate.
            Timer = new System.Threading.Timer(o => Poll(), null, pollRate, pollRate);
        }
        static string BuildNotRespondingMessage(ControllerInfo ci, bool includeCustomerInfo = false)
        {
            var sb = new StringBuilder();
            // The wording depends on whether the controller never sent a message (lastmsgtime
            // null) or stopped sending.
            sb.AppendLine($"Zařízení '{ci.name}' se {(ci.lastmsgtime == null ? "nenahlásilo" : "přestalo hlásit")}.");
            sb.AppendLine("Název počítače: " + Environment.MachineName);
            sb.AppendLine("IP zařízení: " + (ci.ip?.ToString() ?? "<není dostupná>"));
            // BitConverter.ToString gives hyphen-separated hex pairs, e.g. bytes 0x1A,0x2B become
            // "1A-2B".
            sb.AppendLine("ID zařízení: " + BitConverter.ToString(ci.serialnr));
            if (includeCustomerInfo)
            {
                // If LicenceDTO is null the ?. chain yields null and the fallback text is used
                // instead of an ID.
                sb.AppendLine("ID zakazníka: " + (Licensing.Licence.LicenceDTO?.CustomerID.ToString() ?? "<nezdařilo se načíst>"));
                sb.AppendLine("ID licence: " + (Licensing.Licence.LicenceDTO?.LicenceID.ToString() ?? "<nezdařilo se načíst>"));
            }
            return sb.ToString();
        }

        static HttpClient _client;
        /// <summary>
        /// Created on first use and then shared by every bug-tracker report.
        /// </summary>
        static HttpClient HttpClient => _client ?? (_client = new HttpClient());

        static async Task<string> ReportNotRespondingToBT(ControllerInfo ci)
        {
            var httpContext = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "username", "<USERNAME_PLACEHOLDER>" },
                { "password", "<PASSWORD_PLACEHOLDER>" },
                { "short_desc", "Arduino " + BitConverter.ToString(ci.serialnr) + " se nehlásí počítači " + Environment.MachineName },
                { "comment", BuildNotRespondingMessage(ci, true) },
                { "projectid","3" }
            });
            // Result waits for the response on the calling thread; since this is inside an async
            // method, a failure faults the returned task instead of throwing to Poll.
            var result = HttpClient.PostAsync("http://bugtracker.example/btnet/insert_bug.aspx", httpContext).Result;
            return await result.Content.ReadAsStringAsync();
        }

        static void ReportNotRespondingByMail(ControllerInfo ci, TimeSpan notrespondingtime)
        {
            using (var db = new JalnoTro.CsbehereDbContext())
            {
                // Missing SMTP settings throw before any recipient is tried; Poll catches this and
                // leaves IsResponding_Mail set, so the mail report is tried again next tick.
                var settings = db.smtpsettings.SingleOrDefault();
                if (settings == null)
                    throw new Exception("no smtp settings defined!");
                using (var client = settings.CreateClient())
                foreach (var em in db.globalemails.Where(ge => ge.notifyofflinecontrollers))
                {
                    // One message per recipient with notifyofflinecontrollers set; a failed send
                    // is only logged and the loop moves on, so the caller still counts the report
                    // as done.
                    var message = settings.GetMessage(em.email);
                    message.Subject = $"Controller {ci.name}@{db.GetDataSource()}/{db.GetDatabase()} not responding";
                    // Seconds are truncated, e.g. 125.7 s becomes 125.
                    message.Body = $"Controller {ci.name}@{db.GetDataSource()}/{db.GetDatabase()} not responding for {Math.Truncate(notrespondingtime.TotalSeconds)} seconds";
                    try
                    {
                        // The send completes before the next recipient, so send failures reach
                        // the catch below.
                        client.Send(message);
                    }
                    catch (Exception ex)
                    {
                        EventLogWriter.WriteError($"Reporting not responding arduino {ci.name} to {em.email} failed:\n{ex}");
                    }
                    finally
                    {
                        // Disposed in finally so each message is released whether or not its send
                        // succeeded.
                        message.Dispose();
                    }
                }
            }
        }

        static void Poll()
        {
            try
            {
                if (ShouldUpdateControllerInfo)
                {
                    try
                    {
                        LantavexCommunication.UpdateControllerInfos();
                        ShouldUpdateControllerInfo = false;
                    }
                    catch (Exception ex)
                    {
                        EventLogWriter.WriteError($"Fetching controllers from DB failed:\n{ex}");
                    }
                }
                // Each controller is checked against both thresholds independently within the same
                // tick.
                foreach (var ci in LantavexCommunication.GetAllControllersInfos())
                {
                    var now = DateTime.Now;
                    //We're always comparing instance-start because after restarting server, the lastmsgtimes are an hour or two in the past and would result 
                    // in network-wide reporting on each startup / refresh of global properties.
                    var reportingTime = now - (ci.lastmsgtime ?? StartTime);
                    // With HeartBeatInterval at 30 s the threshold is 90 s: a controller last
                    // heard at 10:00:00 is reported on the first tick after 10:01:30.
                    if (ci.DoReport_Lantavex && ci.IsResponding_Lantavex && reportingTime > BTReportThreshold)
                    {
                        //During development, don't send unexpected bug-reports for local arduinos
                        if (!Debugger.IsAttached || Environment.MachineName.ToUpperInvariant() != "DEV-PC.EXAMPLE")
                        {
                            try
                            {
                                // The post is not awaited; a fault is only logged by this
                                // continuation, and the flag below is cleared even in that case.
                                ReportNotRespondingToBT(ci).ContinueWith(t =>
                                {
                                    EventLogWriter.WriteError($"Reporting not responding arduino to BT failed:\n{t.Exception}");
                                }, TaskContinuationOptions.OnlyOnFaulted);
                                // Clearing the flag stops later ticks from sending another bug
                                // report for this controller while it stays false.
                                ci.IsResponding_Lantavex = false;
                            }
                            catch (Exception ex)
                            {
                                EventLogWriter.WriteError($"Reporting to BT for controller {ci.name} failed:\n{ex}");
                            }
                        }
                        // Logged whenever the threshold is crossed, even when the bug-tracker post
                        // is skipped.
                        EventLogWriter.WriteError(BuildNotRespondingMessage(ci, false));
                    }
                    // Short-circuit evaluation means MailReportThreshold, and its possible
                    // database read, is only touched when both mail flags hold.
                    if (ci.DoReport_Mail && ci.IsResponding_Mail && reportingTime > MailReportThreshold)
                    {
                        //During development, don't send unexpected bug-reports for local arduinos
                        if (!Debugger.IsAttached || Environment.MachineName.ToUpperInvariant() != "DEV-PC.EXAMPLE")
                        {
                            try
                            {
                                ReportNotRespondingByMail(ci, reportingTime);
                                // Reached only if ReportNotRespondingByMail returned without
                                // throwing.
                                ci.IsResponding_Mail = false;
                            }
                            catch (Exception ex)
                            {
                                EventLogWriter.WriteError($"Mailreporting for controller {ci.name} failed:\n{ex}");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches anything not handled per report, such as a failed threshold read, so the
                // timer keeps firing on later ticks.
                EventLogWriter.WriteError($"Arduino lifetest failed:\n{ex}");
            }
        }
    }
}
