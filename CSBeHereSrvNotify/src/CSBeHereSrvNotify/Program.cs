/*
 * Emails a "server not running" notice to each global address flagged for it, then reports the
 * count to the console and the event log. Main points the app config at csbeheresrv.exe.config and
 * forces DoIt's lazy sequence, where each element is a started send that disposes its own client
 * and message. Any failure, including missing SMTP settings, is logged by message only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JalnoTro;
using MilaLio;

namespace CSBeHereSrvNotify
{
    class Program
    {
        static void Main(string[] args)
        {
            // Must run before any configuration is read, so later configuration reads use this
            // file.
            AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", "csbeheresrv.exe.config");
            try
            {

                // send message
                var tasks = DoIt().ToArray();
                // WaitAll rethrows send failures, wrapped in an AggregateException, into the catch
                // below.
                Task.WaitAll(tasks);
                Console.WriteLine($"{tasks.Length} mails sent");
                csbeheresrv.EventLogWriter.WriteInfo($"Cs BeHere server-not-running notifier: {tasks.Length} mails sent");
            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message);
                csbeheresrv.EventLogWriter.WriteError("CS BeHere server-not-running notifier: Exception occured:\n" + e.Message);
            }
        }

        static IEnumerable<Task> DoIt()
        {
            using (var dbctx = new CsbehereDbContext())
            {
                // SingleOrDefault also throws if more than one settings row exists.
                var smtpsett = dbctx.smtpsettings.SingleOrDefault();
                if (smtpsett == null)
                {
                   
                    throw new Exception("no smtp settings defined!");
                }

                foreach (var ge in dbctx.globalemails.Where(ge => ge.notifyservicenotrunning))
                {
                    var smtp = smtpsett.CreateClient();
                    var message = smtpsett.GetMessage(ge.email);
                    message.Subject = "CsBeHereSrv@"+dbctx.Database.Connection.DataSource+ "/"+dbctx.Database.Connection.Database+" not running";
                    message.Body =  "CsBeHereSrv@" + dbctx.Database.Connection.DataSource + "/" + dbctx.Database.Connection.Database + " not running";
                    // The continuation disposes first and then GetResult rethrows any send fault,
                    // so resources are released even when sending fails.
                    yield return smtp.SendMailAsync(message).ContinueWith(t =>
                    {
                        message.Dispose();
                        smtp.Dispose();
                        t.GetAwaiter().GetResult();
                    });
                }
            }
        }

        
    }
}
