/*
 * Starts the program by showing the login dialog, keeps the logged-in person in a static property,
 * and turns any unhandled UI-thread exception into a log entry, an error dialog and a shutdown.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using JalnoTro;
using MilaLio.Logging;
using Csbehere.View.ExceptionViewer;

namespace CSBeHereDashboard
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application {
        static App() {
            // Set in the static constructor so that the config file is redirected before any
            // settings are read.
            AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", "Csbehere.exe.config");
        }

        private void Application_Startup(object sender, StartupEventArgs e) {
            LoginDialog loginDialog = new LoginDialog();
            loginDialog.Show();
        }
        public static person LoggedPerson { get; set; }

        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e) {
            Dispatcher.InvokeAsync(() =>
            {
                ExceptionLogging.LogUnhandledException(e.Exception);
                new ExceptionViewer("Neočekávaná výjimka", e.Exception).ShowDialog();
                Shutdown();
            });
            e.Handled = true;
        }
    }
}
