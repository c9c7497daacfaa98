/*
 * Entry point that builds the single CSBeHereService. It hands the service to the service control
 * manager, or under a debugger runs it in a console by calling its protected OnStart and OnStop
 * through reflection. RequestStop sets a flag that ends the console wait, and an AppDomain handler
 * writes any unhandled exception, with its nested causes, to the event log.
 */
using MilaLio;
using MilaLio.Logging;
using System;
using System.Data.Entity.Validation;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;
using System.Text;
using System.Threading;

namespace csbeheresrv
    {
    static class Program
        {
        /// <summary>
        /// Volatile so a RequestStop from another thread is seen by the polling loop in
        /// RunInteractive.
        /// </summary>
        static volatile bool wantstop;
        internal static void RequestStop()
            {
            wantstop = true;
            }
        static void RunInteractive(ServiceBase[] servicesToRun)
            {
            NativeMethods.AllocConsole();
            Console.WriteLine("Services running in interactive mode.");
            Console.WriteLine();

            // OnStart and OnStop are protected, so reflection is the only way to call them from
            // outside a service class.
            var onStartMethod = typeof(ServiceBase).GetMethod("OnStart", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            foreach (ServiceBase service in servicesToRun)
                {
                Console.Write("Starting {0}...", service.ServiceName);
                onStartMethod.Invoke(service, new object[] { new string[] { } });
                Console.Write("Started");
                }
            Console.WriteLine();
            Console.WriteLine();
            // Checks once a second for a key press or RequestStop, so a stop request can take up
            // to a second to act.
            Console.WriteLine("Press any key to stop the services and end the process...");
            while (!Console.KeyAvailable && !wantstop) System.Threading.Thread.Sleep(1000);
            Console.WriteLine();
            var onStopMethod = typeof(ServiceBase).GetMethod("OnStop", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            foreach (ServiceBase service in servicesToRun)
                {
                Console.Write("Stopping {0}...", service.ServiceName);
                onStopMethod.Invoke(service, null);
                Console.WriteLine("Stopped");
                }

            Console.WriteLine("All services stopped.");
            Thread.Sleep(1000);
            }
        static void Main(string[] args)
            {
            EventLogWriter.WriteInfo("CsBeHere service starting");
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            ServiceBase[] ServicesToRun = new ServiceBase[] 
                { 
                new CSBeHereService() 
                };
            // Under a debugger the process is started directly, not by the service control
            // manager, so it runs in a console instead.
            if (Debugger.IsAttached)
                {
                RunInteractive(ServicesToRun);
                }
            else
                {
                ServiceBase.Run(ServicesToRun);
                }
            }

        /// <summary>
        /// Appends each nested message indented one space per level. Example: an AggregateException
        /// holding two exceptions gives its own message at no indent and each inner message under
        /// it indented by one space; a null exception ends the recursion.
        /// </summary>
        private static void CreateExceptionMessage(Exception ex, StringBuilder message, int level = 0)
            {
            if (ex == null) return;
            message.AppendLine("".PadLeft(level) + ex.Message);
            var dbve = ex as DbEntityValidationException;
            if (dbve != null)
                {
                foreach (var eve in dbve.EntityValidationErrors)
                    {
                    message.AppendLine("".PadLeft(level) + String.Join("\n", eve.ValidationErrors.Select(e => e.ErrorMessage)));
                    }
                }
            var ae = ex as AggregateException;
            if (ae != null)
                {
                // An AggregateException goes into all of its InnerExceptions rather than only the
                // first one.
                foreach (var ie in ae.InnerExceptions) CreateExceptionMessage(ie, message, level + 1);
                }
            else
                {
                CreateExceptionMessage(ex.InnerException, message, level + 1);
                }

            }
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
            {
            // Code that runs when an unhandled error occurs.
            var message = new StringBuilder();
            message.AppendLine("--------------------------------------");
            var ex = (Exception)e.ExceptionObject;
            CreateExceptionMessage(ex, message);

            // The full ToString output comes first, followed by the indented summary and any
            // validation errors.
            EventLogWriter.WriteError(ex + message.ToString());
            ExceptionLogging.LogUnhandledException(ex);
            }
        }
    }
