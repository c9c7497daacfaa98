/*
 * Logs a handled exception and shows it in a modal viewer, queued on the application dispatcher so
 * any thread can call it; the caller returns before the dialog opens.
 */
using MilaLio.Logging;
using System;
using System.Windows;
using System.Windows.Threading;
using Csbehere.View.ExceptionViewer;

namespace Csbehere.Utils
{
    public static class ExceptionFeedback {

        public static void ShowAndLogException(Exception e, string caption = null)
        {
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                ExceptionLogging.LogHandledException(e);
                // A null caption falls back to a fixed default title.
                var ev = new ExceptionViewer(caption ?? "Neočekávaná výjimka", e);
                ev.ShowDialog();
            }
            );

        }
    }
}
