/*
 * Reacts to a database change notification by handling pending vacation notifications one at a
 * time until none remain. Each pass of the loop opens a transaction and asks the database for the
 * next vacation id. A missing or already authorized vacation is closed with the matching status
 * and nothing is sent. Otherwise a summary goes to the connected sessions of the owner's related
 * persons and by e-mail to their opted-in addresses, with timestamps and a log row per mail. The
 * finished status and the transaction are then committed. Any exception ends the run and is
 * logged.
 */
using Lantavex.Entity;
using JalnoTro;
using MilaLio;
using Quartz;
using System;
using System.Data;
using System.Data.Entity.Core.Objects;
using System.Data.SqlClient;
using System.Linq;

namespace csbeheresrv.Licensing
{
    static class VacationNotifying
    {
        /// <summary>
        /// Registration happens once, when the class is first used.
        /// </summary>
        static VacationNotifying()
        {
            Csbehere.commoncs.DBStateMonitor.RegisterVacationNotificationsChanged(NotificationsChanged);
        }

        /// <summary>
        /// Calling this runs the static constructor if it has not run yet, and that is what
        /// registers the change handler.
        /// </summary>
        public static void EnsureRunning()
        {

        }

        static void NotificationsChanged(SqlNotificationEventArgs args)
        {
            try
            {
                using (var db = new CsbehereDbContext())
                {
                    // Loops until startvacationnotification reports nothing pending. Several
                    // queued vacations are thus handled in one callback, each in its own
                    // transaction.
                    while (true)
                    {
                        int vacationid;
                        vacation vac;
                        using (TransactionForNotifications transact = db.BeginTransaction())
                        {
                            var cresult = new ObjectParameter(nameof(vacationid), typeof(int));
                            db.startvacationnotification(cresult);
                            // DBNull means no vacation is waiting. The return leaves the using
                            // block, which disposes the transaction without Commit.
                            if (Convert.IsDBNull(cresult.Value))
                            {
                                return;//nic se neděje
                            }
                            vacationid = (int)cresult.Value;
                            // Single requires exactly one notification row for the id; otherwise
                            // it throws and the whole run stops.
                            var noti = db.vacationnotifications.Single(v => v.vacationid == vacationid);
                            vac = db.vacations.SingleOrDefault(v => v.vacationid == vacationid);
                            if (vac == null)
                            {
                                db.commitvacationnotification_notfound(vacationid);
                            }
                            else if (vac.presauthid != null)
                            {
                                // A vacation that already has a presence authorization needs no
                                // request, so it is closed without notifying anyone.
                                db.commitvacationnotification_alreadyauthorized(vacationid);
                            }
                            else
                            {
                                var title = vac.personduty.person.firstnamelastname + " zadal novou blokovou prezenci k autorizaci";
                                var sb = new System.Text.StringBuilder();
#pragma warning disable CC0022 // Should dispose object
                                // The vacation text is rendered with Czech culture formatting
                                // whatever the server culture is.
                                vac.BuildText(sb, new System.Globalization.CultureInfo("cs-CZ"));
#pragma warning restore CC0022 // Should dispose object
                                var text = sb.ToString();


                                // Selects the master persons linked to the vacation owner with
                                // relation type 3. The query is deferred and is only run when the
                                // HashSet on the next line is built.
                                var relatedpersonids = db.relatedpersons
                                    .Where(rp => rp.relatedpersonid == vac.personduty.personid)
                                    .Where(rp => (int)rp.relationtype == 3)
                                    .Select(rp => rp.masterpersonid);
                                // Delivered only to sessions whose logged person is one of these
                                // masters.
                                CSBeHereNotificationService.NotifyOther(title + ": " + text, new System.Collections.Generic.HashSet<int>(relatedpersonids));

                                noti.applicationnotification = DateTime.Now;
                                db.SaveChanges();

                                // Uses the same relation filter, but collects the masters'
                                // addresses that have notifyblockpresencetoauthorize set. A master
                                // with two such addresses receives two mails.
                                var personmails = db.relatedpersons
                                    .Where(rp => rp.relatedpersonid == vac.personduty.personid)
                                    .Where(rp => (int)rp.relationtype == 3)
                                    .SelectMany(rp => rp.masterperson.personmails.Where(pm => pm.notifyblockpresencetoauthorize))
                                    .ToList();
                                
                                if (personmails.Any())//je žádost pro někoho relevantní?
                                {
                                    // mailstart and mailend bracket the mailing. They are set only
                                    // when at least one address qualifies.
                                    noti.mailstart = DateTime.Now;
                                    db.SaveChanges();
                                    // Single requires exactly one SMTP settings row.
                                    var s = db.smtpsettings.Single();
                                    // One client serves every message and is disposed after the
                                    // loop.
                                    using (var client = s.CreateClient())
                                    foreach (var pm in personmails)
                                    {
                                        var msg = s.GetMessage(pm.mail);
                                        msg.Subject = title;
                                        msg.Body = title + ": " + text;
                                        string error = null;
                                        try
                                        {
                                            // A failed send does not stop the loop. Its message
                                            // becomes the log row's error, while null marks
                                            // success.
                                            client.Send(msg);
                                        }
                                        catch (Exception e)
                                        {
                                            error = e.Message;
                                            EventLogWriter.WriteError(e.Message);
                                        }
                                        finally
                                        {
                                            msg.Dispose();
                                        }

                                        // Each attempt is logged through its own short-lived
                                        // context and saved by that context's SaveChanges,
                                        // separately from the pending changes on db.
                                        using (var db2 = new CsbehereDbContext())
                                        {
                                            db2.personmaillog_blockpresence.Add(new personmaillog_blockpresence()
                                            {
                                                vacationid = vacationid,
                                                personmailid = pm.personmailid,
                                                senddatetime = DateTime.Now,
                                                senderror = error,
                                            });
                                            db2.SaveChanges();
                                        }
                                    }
                                    noti.mailend = DateTime.Now;
                                    db.SaveChanges();
                                }
                                // Marks the vacation finished whether or not any mail was sent.
                                db.commitvacationnotification_finished(vacationid);
                            }

                            // Commit is reached in all three outcomes. An exception skips it, and
                            // the run ends in the catch below.
                            transact.Commit();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                EventLogWriter.WriteException(e, "Vacation notifying failed: ");
                MilaLio.Logging.ExceptionLogging.LogHandledException(e, true);
            }
        }

    }
}
