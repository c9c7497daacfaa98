/*
 * Runs a Quartz job on a thread-pool task and records each run in the database. The job key name
 * is parsed as a scheduledjob id; if that row is gone, the job is removed from the scheduler.
 * Otherwise CallJob's result, or a caught exception, fills an executioninfo row. When
 * notifyiffailed is set, a failed run or a failed save sends mail through SendErrors to the global
 * addresses flagged for failed jobs.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net.Mail;
using System.Threading;
using System.Threading.Tasks;
using MilaLio.Logging;
using JalnoTro;
using Quartz;

namespace MilaLio.Scheduling
{
    public abstract class AJobBase : IJob
    {
        public Task Execute(IJobExecutionContext context)
        {

            return Task.Run(() =>
            {

                DateTime dtUTCstarted = DateTime.Now;
                // A non-numeric key name throws here, before any try, so no executioninfo is
                // written.
                int jobid = Int32.Parse(context.JobDetail.Key.Name);

                using (CsbehereDbContext ctx = new CsbehereDbContext())
                {
                    scheduledjob job = ctx.scheduledjobs.Find(jobid);

                    if (job == null)
                    {
                        context.Scheduler.DeleteJob(context.JobDetail.Key, default(CancellationToken));
                        return;
                    }

                    executioninfo exec = new executioninfo
                    {
                        start = dtUTCstarted,
                        scheduledjobid = jobid,
                    };
                    String resultmsg, exceptions;
                    try
                    {

                        // Only trigger names that parse as integers set triggerno.
                        if (Int32.TryParse(context.Trigger.Key.Name, out int triggerno))
                            exec.triggerno = triggerno;

                        // Converted to local time to match start and finish, which both come from
                        // DateTime.Now.
                        exec.scheduled = context.ScheduledFireTimeUtc?.ToLocalTime().DateTime;
                        (exec.success, resultmsg) = CallJob(context);
                        exceptions = string.Empty;
                    }
                    catch (Exception e)
                    {
                        exec.success = false;
                        resultmsg = e.Message;
                        // Only an AggregateException adds indented inner messages to the mail
                        // body; the full exception is saved separately and linked through
                        // exceptionlogid.
                        if (e is AggregateException ag)
                            exceptions = String.Join(Environment.NewLine, ag.InnerExceptions.Select(ie => "  " + ie.Message));
                        else exceptions = String.Empty;
                        exec.exceptionlogid = ExceptionLogging.SaveToDb(e).id;
                    }

                    try
                    {
                        exec.finish = DateTime.Now;
                        // A null message is stored as empty, and a 450-character message keeps
                        // only its first 300 characters.
                        exec.result = resultmsg == null
                            ? string.Empty
                            : resultmsg.Length <= 300 ? resultmsg : resultmsg.Substring(0, 300);
                        ctx.executioninfoes.Add(exec);
                        ctx.SaveChanges();
                    }
                    catch (Exception e)
                    {

                        // When saving the run fails, the mail reports that failure together with
                        // the save error, even for a successful run.
                        if (!job.notifyiffailed)
                            return;

                        if (exec.success)
                            SendErrors("Úspěšné provedení úlohy " + job.friendlyname + " se nepodařilo zapsat do databáze",
                                resultmsg + "\n" + e.Message, ctx, job);
                        else
                            SendErrors("Naplánovaná úloha " + job.friendlyname + " selhala",
                                resultmsg + "\n" + exceptions + "\nNeúspěšné provedení se nepodařilo zapsat do databáze: " + e.Message, ctx, job);
                        return;
                    }

                    if (!job.notifyiffailed)
                        return;

                    if (!exec.success)
                        SendErrors("Naplánovaná úloha " + job.friendlyname + " selhala", resultmsg + "\n" + exceptions, ctx, job);
                }

            });

        }


        /// <summary>
        /// SingleOrDefault throws if more than one SMTP row exists. Each send is waited on before
        /// the next one starts, so WaitAll only surfaces faults. Without SMTP settings this throws,
        /// which faults the job's task.
        /// </summary>
        private static void SendErrors(String subj, String body, CsbehereDbContext ctx, scheduledjob job)
        {
            var smtp = ctx.smtpsettings.SingleOrDefault();
            if (smtp != null)
            {
                using (var client = smtp.CreateClient())
                {
                    List<Task> sendtasks = new List<Task>();
                    foreach (var gm in ctx.globalemails.Where(ge => ge.notifyfailedjobs))
                    {
                        var msg = smtp.GetMessage(gm.email);
                        msg.Subject = subj;
                        msg.Body = body;
                        var sendtask = client.SendMailAsync(msg);
                        sendtasks.Add(sendtask);
                        Task.WaitAny(sendtask);
                    }

                    Task.WaitAll(sendtasks.ToArray());
                }
            }
            else
            {
                throw new Exception("Information about failed job " + job.friendlyname + " (" + body +
                                    ") could not be distributed to clients, because SMTP is not configured");
            }
        }

        /// <summary>
        /// A false success counts as a failed run; exceptions thrown here are caught and logged by
        /// Execute.
        /// </summary>
        protected abstract (Boolean, String) CallJob(IJobExecutionContext context);
    }
}
