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
