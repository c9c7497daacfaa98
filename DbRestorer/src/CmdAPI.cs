using System;
using System.Linq;

namespace DbRestorer
{
    static class CmdAPI
    {
        static bool greetingset = false;
        /// <summary>
        /// Nastaví uživatelům místo pozdravu chybovou zprávu, aby se nepokoušeli spoji odpojit od databáze.
        /// </summary>
        static void TrySetUsersGreeting(string connectionString, int userid, string greeting)
        {
            if (!greetingset)
            {
                try
                {
                    csbehereupd.DBUpdater.SetUsersGreeting(connectionString, userid, greeting);
                }
                catch { }
                greetingset = true;
            }
        }

        /// <summary>
        /// Runs the command line: -restore &lt;service&gt; &lt;connection string&gt; &lt;backup path&gt; &lt;position&gt; &lt;personid&gt;.
        /// Returns false for any other arguments, which do nothing.
        /// </summary>
        public static bool Run(string[] args)
        {
            if (args.Length != 6 || args[0] != "-restore")
                return false;
            RestoreBackup(args[1], ConnectionStringUtils.TransformConnectionString(args[2]), args[3], int.Parse(args[4]), int.Parse(args[5]));
            return true;
        }

        /// <summary>
        /// Restores the backup and starts the service again; failures are reported to users via their greeting
        /// </summary>
        public static void RestoreBackup(string serviceName, string connectionString, string backupPath, int postion, int userid)
        {
            try
            {
                using (csbehereupd.DBLock l = new csbehereupd.DBLock(connectionString, 1))
                {
                    if (l.EnsureExclusiveAccess(30 * 1000, 1000) == false)
                        throw new Exception("Could not gain exclusive access to database - some clients are still running\r\n" + string.Join(Environment.NewLine, l.GetConnectedClients()));

                    // Wait until the service has really stopped
                    using (var s = new System.ServiceProcess.ServiceController(serviceName))
                    {
                        DateTime end = DateTime.Now + TimeSpan.FromSeconds(45);
                        while (s.Status != System.ServiceProcess.ServiceControllerStatus.Stopped && DateTime.Now < end)
                        {
                            System.Threading.Thread.Sleep(100);
                            s.Refresh();
                        }
                        if (s.Status != System.ServiceProcess.ServiceControllerStatus.Stopped)
                            throw new Exception(string.Format("Service could not be stopped: {0}", s.Status));
                    }

                    csbehereupd.DBUpdater.RestoreDB(connectionString, backupPath, postion, null);
                }
            }
            catch (Exception e)
            {
                TrySetUsersGreeting(connectionString, userid, "Nepodařilo se obnovit databázi:\n" + e.Message);
            }

            // Start service
            try
            {
                using (var s = new System.ServiceProcess.ServiceController(serviceName))
                    s.Start();
            }
            catch (Exception e)
            {
                TrySetUsersGreeting(connectionString, userid, "Nepodařilo se spustit službu po obnově databáze:\n" + e.Message);
            }
        }


    }
}
