/*
 * Updates a chosen service installation together with its selected clients and web apps, running
 * Update on a worker task when the update button is clicked and reporting the outcome. Update
 * backs up the database when an upgrade is pending, recycles app pools, takes an exclusive
 * database lock, and copies new binaries into folders that share one GUID suffix. It then upgrades
 * the database and only after that switches the links to those folders, restarts services and
 * saves the log. One StringBuilder log collects the timestamped Step lines and, through a
 * StringWriter, the output of every helper. Bindings see the log only through change notifications
 * raised by hand.
 */
using MilaLio;
using AlteRio;
using csbehereupd;
using Library;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.ServiceProcess;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace CsbehereUpdater
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// findVersion looks for this file inside a "client" folder, relative to the current
        /// working directory.
        /// </summary>
        const string CLIENT_EXECUTABLE_NAME = "csbehere.exe";
        const string SRV_EXECUTABLE_NAME = "csbeheresrv.exe";

        public string Version
        {
            // Reads whatever findVersion last stored, which is a placeholder text when the client
            // file could not be read.
            get { return "Verze klienta: " + CsBeHereClientInfo.ClientVersion; }
        }

        public string DbVersion
        {
            get { return String.Format("Verze databáze: {0}", DBUpdater.TargetDBVersion); }
        }


        private bool _isBusy = false;
        /// <summary>
        /// Set to true only around the long waits (the exclusive lock and the database upgrade) and
        /// set back afterwards; each assignment raises a notification.
        /// </summary>
        public bool IsBusy
        {
            get => _isBusy; set
            {
                _isBusy = value;
                RaisePropertyChanged();
            }
        }
        
        private string _step;
        public string Step
        {
            get => _step;
            // Every assignment, even of the same text, notifies and appends a line in the form
            // "[day.month.year hours:minutes:seconds.milliseconds] text". It then raises "Log" by
            // hand, because the StringBuilder cannot notify by itself.
            set
            {
                _step = value;
                RaisePropertyChanged();
                _log.AppendLine("[" + DateTime.Now.ToString(DateFormat) + "] " + this.Step);
                RaisePropertyChanged("Log");
            }
        }

        private ServiceListVM<ServiceInfo> _services = new ServiceListVM<ServiceInfo>();
        public ServiceListVM<ServiceInfo> Services { get => _services; set => _services = value; }
        /// <summary>
        /// Cleared at the start of each update. It is also the target of the StringWriter in
        /// Update, so Step lines and helper output interleave in call order.
        /// </summary>
        private StringBuilder _log = new StringBuilder();
        public StringBuilder Log { get => _log; } 

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name, so setters pass nothing; other
        /// callers pass names such as "Log" or "Version" explicitly.
        /// </summary>
        protected void RaisePropertyChanged([CallerMemberName]string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public MainWindow()
        {
            InitializeComponent();
            findVersion();
            _services.FindServices();
            // Set last, so the first binding pass already sees the version and the found services.
            this.DataContext = this;
        }

        /// <summary>
        /// Any failure to read the version info replaces both the version and the product name with
        /// the same placeholder text; either way "Version" is raised.
        /// </summary>
        private void findVersion()
        {
            string path = Path.Combine("client", CLIENT_EXECUTABLE_NAME);
            FileVersionInfo fvi;
            try
            {
                fvi = FileVersionInfo.GetVersionInfo(path);
            }
            catch
            {
                CsBeHereClientInfo.ClientVersion = "updater incomplete, client missing";
                CsBeHereClientInfo.ClientProductName = "updater incomplete, client missing";
                RaisePropertyChanged("Version");
                return;
            }

            CsBeHereClientInfo.ClientVersion = fvi.ProductVersion;
            CsBeHereClientInfo.ClientProductName = fvi.ProductName;
            RaisePropertyChanged("Version");
        }
        
        /// <summary>
        /// Unlike Reload_Click, also raises "Services" after searching again.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            _services.FindServices();
            RaisePropertyChanged("Services");
        }

        string GetNewDirName(string executablePath, string dirName)
        {
            // Path.Combine drops earlier parts when a later one is rooted, so a rooted dirName
            // comes back unchanged. A relative one lands two levels above executablePath: for
            // C:\svc\bin\x.exe and "new", the result is C:\svc\new.
            return Path.GetFullPath(Path.Combine(executablePath, @"..\..", dirName));
        }

        const string DateFormat = "dd.MM.yyyy HH:mm:ss.fff";
        /// <summary>
        /// Returns false when aborted before any change and true when finished; failures after
        /// changes have begun are thrown. The connection string must contain the expected marker
        /// text or nothing is done.
        /// </summary>
        private bool Update(ServiceInfo service)
        {
            if (!service.UpdaterConnectionString.Contains("CsbehereUpdater"))
            {
                MessageBox.Show("Invalid connection string");
                return false;
            }

            // tries to grant the service user permission to start the service
            // may fail!
            string srvUser = service.ServiceUser;
            // For example, ".\svc" on machine PC1 becomes "PC1\svc"; Substring(1) keeps the
            // backslash.
            if (srvUser.StartsWith(@".\"))
                srvUser = Environment.MachineName + srvUser.Substring(1);
            try
            {
                SecurityIdentifier sid =
                    (SecurityIdentifier)(new NTAccount(srvUser)).Translate(typeof(SecurityIdentifier));
                // A failure here only asks the user; any answer but Yes aborts before anything is
                // changed.
                CSService.SetServicePermissions(service.FullName, sid, 0x0010);
            }
            catch (Exception e)
            {
                if(MessageBox.Show("Nepodařilo se povolit uživateli " + srvUser + " oprávnění ke spuštění služby " + service.FullName + ".\n" + e.Message + "\nPřesto pokračovat s aktualizací?", "Chyba při aktualizaci", MessageBoxButton.YesNo, MessageBoxImage.Error) != MessageBoxResult.Yes)
                    return false;
            }

            // Only the items marked ToBeUpdated are kept. They are materialised so that the counts
            // and every later loop work on the same sets.
            var clients = service.Clients.Where(c=>c.ToBeUpdated).ToList();
            var apps = service.Apps.Where(c => c.ToBeUpdated).ToList();

            // One GUID names every new folder and the log file, tying them to this run.
            string updateGuid = Guid.NewGuid().ToString();
            _log.Clear();
            DateTime startTime = DateTime.Now;
            Step = "Starting update";
            Step = "Preparing database";

            string backupFileName;
            string backupDirectory;
            // A backup is made only when an upgrade is pending. Without one the restore branch
            // below is never reached, since it needs the same condition.
            if(DBUpdater.TargetDBVersion > service.DBVersion)
            {
                try
                {
                    DBUtils.BackupDB(service.UpdaterConnectionString, out backupFileName, out backupDirectory);
                }
                catch (Exception e)
                {
                    if (MessageBox.Show("Nepodařilo se zazálohovat databázi.\n" + e.Message + "\nPřesto pokračovat s aktualizací? Pokud dojde k chybě, databáze nebude obnovena!", "Chyba při aktualizaci", MessageBoxButton.YesNo, MessageBoxImage.Error) != MessageBoxResult.Yes)
                        return false;
                    // The user chose to go on without a backup; a later restore then ends in
                    // RestoreFailedException.
                    backupFileName = null;
                    backupDirectory = null;
                }
            }
            else
            {
                backupFileName = null;
                backupDirectory = null;
            }

            // The StringWriter writes into the same StringBuilder, so helper output appears in the
            // window log and in the saved file.
            using (var logSW = new StringWriter(_log))
            {
                // stop pools from accessing database
                foreach (var prod_rcv in apps)
                {
                    prod_rcv.RecyclePool(logSW);
                }
                
                using (DBLock _lock = new DBLock(service.UpdaterConnectionString))
                {
                    IsBusy = true;
                    // A failure here returns before any change. No log file is written, because
                    // the finally that saves it belongs to the inner try.
                    if(!_lock.EnsureExclusiveAccess(10000))
                    {
                        IsBusy = false;
                        Step = "Update aborted";
                        MessageBox.Show("Could not gain exclusive access to database - some clients are still running:\n" + string.Join("\n", _lock.GetConnectedClients()));
                        return false;
                    }
                    // Shows what the pool recycling wrote through logSW.
                    RaisePropertyChanged("Log");
                    IsBusy = false;
                    // These two flags decide what the catch does: restore the database, report an
                    // unrestored switch, or rethrow.
                    bool dbUpdateStarted = false;
                    bool linksSwitched = false;


                    try
                    {
                        Step = "Checking permissions";
                        // Anything but true aborts. A null executingUser means the role query
                        // itself failed; otherwise the user lacks both roles.
                        if (DBUpdater.HasRestoreRoles(service.UpdaterConnectionString, out string executingUser) != true)
                        {
                            string msg = executingUser != null
                                ? "The executing user '" + executingUser + "' must be either of 'sysadmin' or 'dbcreator' role."
                                : "Quering roles 'sysadmin' and 'dbcreator' for current user failed.";
                            _log.AppendLine(msg);
                            Step = "Update aborted";
                            MessageBox.Show(msg);
                            return false;
                        }

                        // copy directories
                        if (service.ToBeUpdated)
                        {
                            Step = "Updating service";
                            // For C:\x\srv\s.exe the new folder is C:\x\srv_<guid>, next to the
                            // current one.
                            string newServiceDir = GetNewDirName(
                                service.ExecutablePath,
                                Path.GetDirectoryName(service.ExecutablePath) + "_" + updateGuid);

                            service.Update(newServiceDir, logSW);
                            RaisePropertyChanged("Log");
                        }

                        int i = 1;
                        foreach (var prod_rcv in clients)
                        {
                            // i++ inside the text makes the first client show as 1/N.
                            Step = $"Updating client ({i++}/{clients.Count})";
                            string newClientDir = GetNewDirName(
                                prod_rcv.ExecutablePath,
                                Path.GetDirectoryName(prod_rcv.ExecutablePath) + "_" + updateGuid);

                            ClientInfo.Update(prod_rcv, newClientDir, logSW);
                            RaisePropertyChanged("Log");
                        }

                        i = 1;
                        foreach (var prod_rcv in apps)
                        {
                            Step = $"Updating web app ({i++}/{apps.Count})";
                            // Here the name is built from ExecutablePath itself, not from its
                            // directory, matching the link step below, which also uses
                            // ExecutablePath.
                            string newAppDir = GetNewDirName(prod_rcv.ExecutablePath, prod_rcv.ExecutablePath + "_" + updateGuid);
                            prod_rcv.Update(newAppDir, logSW);
                        }

                        // update database
                        IsBusy = true;
                        Step = "Updating database";
                        // Set before the call, so a failure inside UpdateDB still counts as
                        // started and triggers a restore.
                        dbUpdateStarted = true;
                        DBUpdater.UpdateDB(service.UpdaterConnectionString);
                        IsBusy = false;

                        // make junctions
                        Step = "Creating links";
                        // Set before any link is made, so a failure during a partial switch counts
                        // as switched and skips the database restore.
                        linksSwitched = true;
                        if (service.ToBeUpdated)
                        {
                            Lantavex.Base.FileSystemUtils.MakeHardLink(
                                Path.GetDirectoryName(service.ExecutablePath),
                                service.NewPath, logSW);
                        }
                        foreach (var prod_rcv in clients)
                        {
                            Lantavex.Base.FileSystemUtils.MakeHardLink(
                                Path.GetDirectoryName(prod_rcv.ExecutablePath),
                                prod_rcv.NewPath, logSW);
                        }
                        foreach (var prod_rcv in apps)
                        {
                            Lantavex.Base.FileSystemUtils.MakeHardLink(prod_rcv.ExecutablePath, prod_rcv.NewPath, logSW);
                        }

                        // release lock
                        Step = "Unlocking database";
                        // The lock is released before services are restarted and the service is
                        // started, so they can connect.
                        _lock.Dispose();

                        // restart Server service if it is running
                        Step = "Testing Server service";
                        try
                        {
                            using (ServiceController srv = new ServiceController("Server"))
                            {
                                // Only a running service is restarted. A timeout or an exception
                                // is logged, and the update continues.
                                if (srv.Status == ServiceControllerStatus.Running)
                                {
                                    Step = "Restarting Server service";
                                    if(!WindowsServiceUtils.Restart(
                                        srv, 
                                        (int waittime)=> Step = $"Stopping Server service, waiting for max. {waittime} seconds", 
                                        (c, waittime) => Step = $"Starting {c.ServiceName}, waiting for max. {waittime} seconds"
                                        ))
                                        logSW.WriteLine("Restart of server service timed out, restart manually"); ;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            logSW.WriteLine("Restart of Server service failed, restart manually (" + e.Message + ")");
                        }

                        Step = "Recycling app pools";
                        // kill old apps
                        foreach (var prod_rcv in apps)
                        {
                            // This second recycle runs after the links point to the new folders.
                            prod_rcv.RecyclePool(logSW);
                        }

                        // launch new service
                        Step = "Starting csbehere service";
                        service.StartService();
                        // Refreshed only on success, so in the catch below DBVersion still holds
                        // the value from before the update.
                        service.DBVersion = DBUpdater.GetDBVersion(service.UpdaterConnectionString);

                        DateTime endTime = DateTime.Now;
                        // "#.###" drops a leading zero and trailing zeros: 12.5 s prints as "12.5"
                        // and 0.25 s as ".25".
                        _log.AppendLine($"[{endTime.ToString(DateFormat)}] update successfully finished, took {(endTime-startTime).TotalSeconds:#.###}s");
                        RaisePropertyChanged("Log");
                        Step = "Done";
                        return true;
                    }

                    catch (Exception e)
                    {
                        try
                        {
                            // Logs "type name: message" for each exception in the chain, outermost
                            // first.
                            for (Exception exp = e; exp != null; exp = exp.InnerException)
                            {
                                _log.Append(exp.GetType().Name + ": ");
                                _log.AppendLine(exp.Message);
                            }
                            RaisePropertyChanged("Log");

                            // restore DB if update was aborted after the DB change comitted and before the
                            // links were switched to the new binaries, which run only on the new database
                            if(dbUpdateStarted && !linksSwitched && DBUpdater.TargetDBVersion > service.DBVersion)
                            {
                                if (backupDirectory != null)
                                {
                                    Step = "Restoring DB";
                                    DBUpdater.RestoreDB(service.UpdaterConnectionString, backupDirectory, 1);
                                }
                                else
                                {
                                    // This throw, like any failure of the restore, is caught by
                                    // the catch just below and wrapped in a new
                                    // RestoreFailedException.
                                    throw new RestoreFailedException("Critical error: Update failed, database could not have been backup up, application may be in inconsistent state!");
                                }
                            }

                            Step = "Update aborted";
                            IsBusy = false;
                        }
                        catch (Exception restoreExp)
                        {
                            Step = "Restore failed";
                            IsBusy = false;
                            throw new RestoreFailedException("Critical error: restoring failed, appliaction may be in inconsistent state.", restoreExp);
                        }
                        // A failure after the switch is wrapped. Any earlier failure rethrows the
                        // original exception with its stack trace.
                        if (linksSwitched)
                            throw new RestoreFailedException("Critical error: update failed after the links were switched to the new version, application was not restored.", e);
                        throw;
                    }
                    finally
                    {
                        try
                        {
                            // For C:\app\srv\s.exe this gives C:\app\Update Logs.
                            string updateLogDir = Path.GetFullPath(Path.Combine(service.ExecutablePath, @"..\..", "Update Logs"));
                            string updateLogFile = "update_" + updateGuid + ".txt";
                            new DirectoryInfo(updateLogDir).Create();
                            // The file is written before the "log saved" line is appended, so the
                            // file does not contain that line.
                            File.WriteAllText(Path.Combine(updateLogDir, updateLogFile), _log.ToString());
                            _log.AppendLine("log saved as " + Path.Combine(updateLogDir, updateLogFile));
                            RaisePropertyChanged("Log");
                        }
                        catch (Exception e)
                        {
                            _log.AppendLine("warning: could not save log file: \n" + e.Message);
                            RaisePropertyChanged("Log");
                        }
                    }
                }

            }
        }

        private void Reload_Click(object sender, RoutedEventArgs e)
        {
            _services.FindServices();
        }


        /// <summary>
        /// Disables the clicked control for the whole run, reads the selection on the UI thread,
        /// and re-enables the control after any outcome.
        /// </summary>
        private async void Button_Update_ClickAsync(object sender, RoutedEventArgs e)
        {
            (sender as Control).IsEnabled = false;
            var srv = _services.SelectedService;
            try
            {
                bool res = await Task.Run(() => Update(srv));
                if (res)
                    MessageBox.Show("Successfully updated or up-to-date.");
                else
                    MessageBox.Show("Update aborted, no changes were made.");
            }
            catch(RestoreFailedException exp)
            {
                // Shows the full exception chain and stack traces in a separate, non-modal window.
                new ExceptionViewer("Restoring failed", exp).Show();
            }
            catch (Exception exp)
            {
                MessageBox.Show("Update failed, application successfully restored." + Environment.NewLine + exp.Message);
            }
            (sender as Control).IsEnabled = true;
        }

        /// <summary>
        /// Keeps the newest log lines in view.
        /// </summary>
        private void logTxt_TextChanged(object sender, TextChangedEventArgs e)
        {
            (sender as TextBox)?.ScrollToEnd();
        }

    }
}
