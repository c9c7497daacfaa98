/*
 * Runs one admin client per Windows user name through a named mutex held from startup to exit; a
 * later start broadcasts a show message and quits. An unhandled UI exception is marked handled,
 * then logged, shown and ends the app.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using JalnoTro;
using MilaLio.Logging;
using Csbehere.View.ExceptionViewer;

namespace Csbehere
{
    /// <summary>
    /// The admin client: one instance per user session; it starts with the login dialog.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Static, so the mutex and its name stay held for the whole process.
        /// </summary>
        private static Mutex singleInstance;

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // A second start only brings the running instance to the front.
            singleInstance = new Mutex(true, "Csbehere_" + Environment.UserName, out bool firstInstance);
            if (!firstInstance)
            {
                NativeMethods.PostMessage((IntPtr)NativeMethods.HWND_BROADCAST, NativeMethods.WM_SHOW, IntPtr.Zero, IntPtr.Zero);
                Shutdown();
                return;
            }
            new Dialogs.Login.LoginDialog().Show();
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            NotifyIcon.Instance.HideIcon();
            // Only when the session asked for a restart is the mutex given up and a new process
            // started.
            if (RestartAfterBadDBState)
            {
                singleInstance.ReleaseMutex();
                Process.Start(ResourceAssembly.Location);
            }
        }

        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Dispatcher.InvokeAsync(() =>
            {
                ExceptionLogging.LogUnhandledException(e.Exception);
                new ExceptionViewer("Neočekávaná výjimka", e.Exception).ShowDialog();
                Shutdown();
            });
            // Marked handled at once so the process does not end before the queued callback logs
            // and shows the error.
            e.Handled = true;
        }
    }
}
