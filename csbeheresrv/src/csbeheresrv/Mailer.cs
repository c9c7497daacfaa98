/*
 * Sends e-mail notices for two events: a person missing at the start of a shift, and a person
 * passing a device. A one-shot timer runs testmissingpeople, which mails every subscribed address
 * for people the database reports as missing, logs each attempt, and then calls
 * planshiftstarttimer. planshiftstarttimer arms the timer for the next shift-instance start within
 * seven days of the last test. A shared lock covers lasttesttime and the timer planning.
 * SendUserPassMails is called separately for each pass and limits repeat mails per address with a
 * recharge window.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Mail;
using System.Threading;
using JalnoTro;
using MilaLio;
using MilaLio.Logging;

namespace csbeheresrv
    {
    class Mailer
        {
        /// <summary>
        /// Serialises the missing-people test and timer planning. testmissingpeople calls
        /// planshiftstarttimer while holding it, and Monitor locks allow the same thread to enter
        /// again.
        /// </summary>
        static readonly object lck = new object();
        /// <summary>
        /// Its only purpose is to touch the class so the static constructor runs, which arms the
        /// timer the first time.
        /// </summary>
        public static void EnsureInitialized()
            {
            //empty - forces instantiation of the static constructor
            }

        /// <summary>
        /// Created without a due time, so it stays idle until the static constructor or
        /// planshiftstarttimer calls Change.
        /// </summary>
        static readonly System.Threading.Timer t = new Timer(state => testmissingpeople());
        /// <summary>
        /// Null until the first test runs, and planshiftstarttimer does nothing while it is null.
        /// </summary>
        static DateTime? lasttesttime = null;
        static Mailer()
            {
            // A zero due time with a zero period fires testmissingpeople once, right away, on a
            // thread-pool thread.
            t.Change(TimeSpan.Zero, TimeSpan.Zero);
            // Gives planshiftstarttimer to DBStateMonitor's shift-start monitoring, so the next
            // wake-up can be planned again outside the test cycle.
            Csbehere.commoncs.DBStateMonitor.MonitorShiftStartChanges(planshiftstarttimer);
            }
        static void testmissingpeople()
            {
            try
                {
                lock (lck)
                    {
                    // Stamped before the query, so this run's time is both the cut-off for missing
                    // people and the starting point for planning the next run.
                    lasttesttime = DateTime.Now;
                    try
                        {
                        using (var conn = new CsbehereDbContext())
                            {
                            // The not-exists check on personmaillog_shiftbegin limits each address
                            // to one mail per shift id and shift date, however many times the test
                            // runs.
                            var m = from mp in conn.missingpeople_shiftbegin_bytime(lasttesttime)
                                    join pm in conn.personmails on mp.personid equals pm.personid
                                    where pm.notifyshiftbegin && !pm.personmaillog_shiftbegin.Any(pmlsb => pmlsb.personmailid == pm.personmailid && pmlsb.shiftid == mp.shiftid && pmlsb.shiftdate == mp.shiftdate)
                                    select new { mp.shiftid, mp.shiftdate, pm.personmailid, pm.mail, pm.person };
                            var lm = m.ToList();
                            if (lm.Any())
                                {
                                // Throws unless exactly one SMTP settings row exists; the outer
                                // catch then retries in one minute.
                                var smtpconn = conn.smtpsettings.Single();
                                using (var smtpClient = smtpconn.CreateClient())
                                foreach (var pm in lm)
                                    {
                                    string error = null;
                                    var n = pm.person.firstname + " " + pm.person.lastname + " nebyl včas na pracovišti!";
                                    var message = smtpconn.GetMessage(pm.mail);
                                    message.Subject = n;
                                    message.Body = n;
                                    // A failed send is written to the event log and its message
                                    // kept as senderror, and the loop continues with the next
                                    // address.
                                    try
                                        {
                                        smtpClient.Send(message);
                                        }
                                    catch (Exception ex)
                                        {
                                        error = ex.Message;
                                        EventLogWriter.WriteError(ex.Message);
                                        }
                                    // The log row is added even when sending failed, so the query
                                    // above will not try that address and shift again.
                                    conn.personmaillog_shiftbegin.Add(new personmaillog_shiftbegin
                                        {
                                        personmailid = pm.personmailid,
                                        shiftid = pm.shiftid,
                                        shiftdate = pm.shiftdate.Value,
                                        sendatetime = DateTime.Now,
                                        senderror = error
                                        });
                                    // Saving after each message keeps already sent mails logged if
                                    // a later one throws.
                                    conn.SaveChanges();
                                    }
                                }
                            }
                        }
                    finally
                        {
                        // Runs before the outer catch, so on failure the one-minute retry set
                        // there replaces the time planned here.
                        planshiftstarttimer();
                        }
                    }
                }
            catch (Exception ex)
                {
                // Any failure, including one in planning, makes the timer retry the whole test in
                // one minute.
                t.Change(TimeSpan.FromMinutes(1), TimeSpan.Zero);
                EventLogWriter.WriteError("test for missing people failed: " + ex.Message);
                ExceptionLogging.LogHandledException(ex, true);
                }
            }
        static void planshiftstarttimer()
            {
            lock (lck)
                {
                if (lasttesttime.HasValue)
                    {
                    using (var conn = new CsbehereDbContext())
                        {
                        // Picks the earliest shift-instance start after the last test within the
                        // next seven days. Example: a test at 08:00 with instances starting at
                        // 08:00, 08:30 and 14:00 picks 08:30.
                        var r = (from si in conn.computeshiftinstances(lasttesttime, lasttesttime.Value.AddDays(7))
                                 where si.maxdatetimefrom > lasttesttime.Value
                                 orderby si.maxdatetimefrom
                                 select si.maxdatetimefrom).FirstOrDefault();
                        // If no instance starts in the window, the timer is left as it is and only
                        // another planning call will arm it.
                        if (r != null)
                            {
                            var delta = r.Value - DateTime.Now;
                            // A start that has already passed is clamped to zero, so the timer
                            // fires at once rather than Change rejecting a negative time.
                            if (delta < TimeSpan.Zero) delta = TimeSpan.Zero;
                            t.Change(delta, TimeSpan.Zero);
                            }
                        }
                    }
                }
            }
        public static void SendUserPassMails(int personid, int deviceid, DateTime passtime)
            {
            try
                {
                using (var conn = new CsbehereDbContext())
                    {
                    // Only addresses linked to this device and outside their recharge window are
                    // chosen: rechargingtill must be null or already past.
                    var pms = conn.personmails.Where(pm => pm.personid == personid && pm.authentdevices.Any(ad => ad.authentdeviceid == deviceid) && (pm.rechargingtill == null || pm.rechargingtill < DateTime.Now)).ToList();
                    if (pms.Any())
                        {
                        var smtpconn = conn.smtpsettings.Single();
                        var device = conn.authentdevices.Single(ad => ad.authentdeviceid == deviceid);
                        var p = conn.persons.Single(pe => pe.personid == personid);
                        var m = p.firstname + " " + p.lastname + " prošel v čase " + passtime.ToShortTimeString() + " zařízením " + device.name;
                        using (var smtpClient = smtpconn.CreateClient())
                        foreach (var pm in pms)
                            {
                            string sndError = null;
                            var reply = smtpconn.GetMessage(pm.mail);
                            reply.Subject = m;
                            reply.Body = m;
                            try
                                {
                                smtpClient.Send(reply);
                                }
                            catch (Exception ex)
                                {
                                sndError = ex.Message;
                                EventLogWriter.WriteError(ex.Message);
                                }
                            conn.personmaillogs.Add(new personmaillog
                                {
                                authentdeviceid = deviceid,
                                personmailid = pm.personmailid,
                                senddatetime = DateTime.Now,
                                senderror = sndError
                                });
                            // Opens a new recharge window. Example: with a RechargeTime of 10
                            // minutes, a mail at 09:00 blocks further pass mails to that address
                            // until 09:10.
                            pm.rechargingtill = DateTime.Now + pm.RechargeTime;
                            conn.SaveChanges();
                            }
                        }
                    }
                }
            catch (Exception ex)
                {
                // Every failure stops here and goes only to the event log, so callers never see an
                // exception.
                EventLogWriter.WriteError(ex.Message);
                }
            }
        }
    }
