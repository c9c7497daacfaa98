/*
 * Starts the terminal window for the terminal shortcut given as the only command-line argument.
 * Settings come from Dravira.exe.config. Unhandled UI exceptions are logged and shown in a dialog,
 * and then the application restarts.
 */
using MilaLio.Logging;
using Csbehere.View.ExceptionViewer;
using System;
using System.Windows;
using System.Windows.Threading;

namespace VelveVel
{
    public partial class App : Application
    {
        static App()
        {
            // Set in the static constructor so this config file is chosen before any setting is
            // read.
            AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", "Dravira.exe.config");
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            if (e.Args.Length != 1)
            {
                MessageBox.Show("Není zadána zkratka terminálu v parametrech!");
                this.Shutdown();
            }
            else new MainWindow(e.Args[0]).Show();
        }

        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            this.Dispatcher.InvokeAsync(() =>
            {
                ExceptionLogging.LogUnhandledException(e.Exception);
                new ExceptionViewer("Neočekávaná výjimka", e.Exception).ShowDialog();
                System.Windows.Forms.Application.Restart();
                this.Shutdown();
            });
            // Marking the exception handled keeps WPF from ending the process; the queued dialog
            // and restart run afterwards.
            e.Handled = true;
        }
    }
}
