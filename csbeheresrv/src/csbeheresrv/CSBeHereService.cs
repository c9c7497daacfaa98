/*
 * Runs the program as a Windows service whose start and stop bring up and tear down every
 * long-lived part. OnStart tags the SQL connection string and starts DBStateMonitor. It then
 * checks the schema version and licence, starts polling and the device listeners named in the
 * hwCommunication config section, opens three WCF hosts, starts the mail, vacation and log-cleanup
 * workers, and builds and starts the Quartz scheduler. A "starting" and a "started" row are
 * written to serviceevents along the way, and any failure is written to the event log and
 * rethrown. OnStop closes the hosts, device listeners and scheduler in turn and writes a "stopped"
 * row.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceProcess;
using Csbehere.commoncs;
using System.Configuration;
using JalnoTro;
using System.Data.Entity;
using MilaLio;
using MilaLio.Logging;
using csbeheresrv.Diagnostics;
using csbeheresrv.Licensing;
using System.Data.SqlClient;
using Newtonsoft.Json;
using Csbehere.Modules.Scheduling.Quartz;
using csbeheresrv.Scheduling.Quartz;
using Quartz;
using Quartz.Logging;

namespace csbeheresrv {
    public partial class CSBeHereService : ServiceBase {
        /// <summary>
        /// WCF hosts opened near the end of OnStart; OnStop closes each non-null one and sets it
        /// back to null, so a host that never opened is skipped.
        /// </summary>
        ServiceHost hostnotification;
        ServiceHost hostaccess;
        ServiceHost hostthirdpartyaccess;
        /// <summary>
        /// Static, so it outlives a stop and start within one process; OnStart creates it only
        /// while it is still null.
        /// </summary>
        static AutoLeaving autoleaving;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Set by the constructor, which refuses to run a second time, so at most one service
        /// object exists per process.
        /// </summary>
        internal static CSBeHereService Instance { get; private set; }

        public CSBeHereService()
            {
            // A second construction throws rather than replacing Instance.
            if (Instance != null)
                {
                throw new InvalidOperationException("Cannot create instance, CSBeHereService is a singleton");
                }
            InitializeComponent();
            Instance = this;
            }

        /// <summary>
        /// Falls back to a fixed placeholder so the service event text can still be written when
        /// the machine name cannot be read.
        /// </summary>
        string GetComputerName()
            {
            try
                {
                return Environment.MachineName;
                }
            catch (Exception)
                {
                return "<Unknown>";
                }
            }
        /// <summary>
        /// Sends Quartz's log output to System.Diagnostics.Trace; OnStart installs it right after
        /// building the scheduler and before starting it.
        /// </summary>
        class TraceLogProvider : ILogProvider
            {
            public Logger GetLogger(string name)
                {
                return delegate (LogLevel level, Func<string> func, Exception exception, object[] parameters)
                    {
                    // Only Info and higher levels are written, and only when a message factory is
                    // given; lower levels are dropped but still report success.
                    if (level >= LogLevel.Info && func != null)
                        {
                        // Example: level Warn and message "job failed" at 14:05:09 produce
                        // "[14:05:09] [Warn] job failed", followed by the parameters joined by
                        // newlines and then the exception on its own line if there is one.
                        Trace.WriteLine("[" + DateTime.Now.ToLongTimeString() + "] [" + level + "] " + func() + string.Join("\n", parameters.Select(o => o.ToString())) + (exception != null ? "\n" + exception : ""));
                        }
                    // Returning true tells the logging library the call was handled, whether or
                    // not anything was written.
                    return true;
                    };
                }

            public IDisposable OpenNestedContext(string message)
                {
                throw new NotImplementedException();
                }

            public IDisposable OpenMappedContext(string key, object value, bool destructure = false)
                {
                throw new NotImplementedException();
                }
            }


        protected override void OnStart(string[] args)
            {
            
            // Asks the service control manager for two more minutes, since startup opens the
            // database, polling, device listeners and hosts. The call is skipped under a debugger,
            // where the service is started directly rather than by the control manager, and under
            // Mono's mono-service, which does not implement the request.
            if (!Debugger.IsAttached && Type.GetType("Mono.Runtime") == null) RequestAdditionalTime(120000);

            // Sets ApplicationName on the shared connection string before any context is created,
            // so every later connection, the Quartz scheduler's included, reports itself as
            // "CSBeHere server".
            CsbehereDbContext.SqlConnectionString = new SqlConnectionStringBuilder(CsbehereDbContext.SqlConnectionString) { ApplicationName = "CSBeHere server" }.ConnectionString;
            try
                {
                // If the monitor later detects a problem, the callback ends the interactive wait
                // loop through Program.RequestStop and stops the service; a false return aborts
                // startup at once.
                if (!DBStateMonitor.TryStart(() =>
                {
                    Program.RequestStop();
                    Stop();
                }))
                    {
                    Console.WriteLine("DB is being updated/corrupt.");
                    throw new ApplicationException("DB is being updated/corrupt.");
                    }
                using (var c = new CsbehereDbContext())
                    {
                    // Single throws unless the globals table holds exactly one row, and the catch
                    // below turns that into a failed start.
                    var g = c.csbehereglobals.Single();
                    // The service runs only against the database schema version it requires; any other
                    // version aborts startup.
                    if (g.dbversion != VersionConstants.REQUIRED_VERSION)
                        {
                        Console.WriteLine("DB version does not correspond to service version!");
                        throw new ApplicationException("DB version does not correspond to service version!");
                        }

                    // The licence id from the globals row is handed to exception logging before
                    // anything else can fail and be reported.
                    ExceptionLogging.SetLicenseId(g.lid);
                    }

                if (!Licence.IsValid)
                    {
                    EventLogWriter.WriteError("Expired or invalid licence, start aborted");
                    throw new ApplicationException("Expired or invalid licence, start aborted");
                    }
                // Polling starts at 10000 ms and 15 seconds only after the database, version and
                // licence checks have all passed.
                CanAccessPolling.StartPolling(10000);
                ArduinoAlivePolling.StartPolling(TimeSpan.FromSeconds(15));
                using (var conn = new CsbehereDbContext())
                    {
                    // Logged once the checks succeed, so a "starting" row without a later
                    // "started" row marks a start that failed afterwards.
                    conn.serviceevents.Add(new serviceevent { eventtype = (short)ServiceeventType.Core, eventtext = "Service starting on " + GetComputerName(), dt = DateTime.Now });
                    conn.SaveChanges();
                    }

                // Each configured endpoint starts one listener. An SW or unknown protocol throws
                // and aborts the start, though polling is already running by then.
                var ss = (HWCommunicationSection)ConfigurationManager.GetSection("hwCommunication");
                foreach (EndPointElement element in ss.EndPoints) {
                    switch (element.Protocol) {
                        case DeviceTechId.CUTTER:
                            CutterCommunication.Start(element.Port);
                            break;
                        case DeviceTechId.SW:
                            throw new Exception("SW access not allowed in HW configuration");
                        case DeviceTechId.ELVIS:
                            new ELVIsCommunication(element.Port);
                            break;
                        case DeviceTechId.LANTAVEX:
                            // An empty or missing ipaddress binds the listener on all local
                            // interfaces; any other value must parse as an IP address or the start
                            // fails.
                            LantavexCommunication.Start(new IPEndPoint(string.IsNullOrEmpty(element.ipaddress) ? IPAddress.Any : IPAddress.Parse(element.ipaddress), (int)element.Port));
                            break;
                        default:
                            throw new Exception("unsupported communication protocol");
                        }
                    }
                // The three hosts open only after all device listeners have started; each Open
                // throws if its endpoint configuration is invalid.
                hostnotification = new ServiceHost(typeof(CSBeHereNotificationService));
                hostnotification.Open();
                hostaccess = new ServiceHost(typeof(CSBeHereAccess));
                hostaccess.Open();
                hostthirdpartyaccess = new ServiceHost(typeof(ThirdPartyAccess));
                hostthirdpartyaccess.Open();
                Mailer.EnsureInitialized();
                // The null check keeps a stop and a restart in the same process from creating a
                // second AutoLeaving.
                if (autoleaving == null) autoleaving = new AutoLeaving();
                VacationDeleting.EnsureRunning();
                VacationNotifying.EnsureRunning();
                UdpLogDeleting.EnsureRunning();
                using (var conn = new CsbehereDbContext()) {
                    // The scheduler takes its properties from the quartz config section and the
                    // tagged connection string. The log provider and DerivedJobFactory are set
                    // before Start, so every job runs with them, and Wait blocks until the
                    // scheduler has started.
                    QuartzScheduler.BuildScheduler((System.Collections.Specialized.NameValueCollection)ConfigurationManager.GetSection("quartz"), CsbehereDbContext.SqlConnectionString);
                    LogProvider.SetCurrentLogProvider(new TraceLogProvider());
                    QuartzScheduler.Current.JobFactory = new DerivedJobFactory();
                    QuartzScheduler.Current.Start().Wait();

                    conn.serviceevents.Add(new serviceevent { eventtype = (short)ServiceeventType.Core, eventtext = "Service started on " + GetComputerName(), dt = DateTime.Now });
                    conn.SaveChanges();
                    }
                }
            catch (Exception ex)
                {
                // The full exception goes to the event log and is rethrown, so the service control
                // manager sees the start fail.
                EventLogWriter.WriteError(ex.ToString());
                throw;
                }
            }

        protected override void OnStop() {  
            // Service is stopping. 
            // We must release all resources which were acquired by 
            // the service and return it to the state when service was "Start()"-ed
            if (hostnotification != null) {
                hostnotification.Close();
                hostnotification = null;
                }
            if (hostaccess != null) {
                hostaccess.Close();
                hostaccess = null;
                }
            if (hostthirdpartyaccess != null) {
                hostthirdpartyaccess.Close();
                hostthirdpartyaccess = null;
                }
            // Device listeners stop after the hosts close, and Wait blocks until Quartz finishes
            // shutting down before the stop event is written.
            LantavexCommunication.Stop();
            CutterCommunication.Stop();
            QuartzScheduler.Current.Shutdown().Wait();

            using (var conn = new CsbehereDbContext()) {
                conn.serviceevents.Add(new serviceevent { eventtype = (short)ServiceeventType.Core, eventtext = "Service stopped on " + GetComputerName(), dt = DateTime.Now });
                conn.SaveChanges();
                }
            }

        /// <summary>
        ///Clean up any resources being used.
        ///</summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // components stays null in this class, so only the base disposal does any work.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.ServiceName = "CSBeHereService";
        }
    }
    }
