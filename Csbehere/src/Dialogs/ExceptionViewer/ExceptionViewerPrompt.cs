using System;
using System.Threading.Tasks;
using System.Windows;
using MilaLio.Logging;

namespace Csbehere.Dialogs.ExceptionViewer
{
    /// <summary>
    /// Logs an exception as asked, then asks the user whether to show its details.
    /// </summary>
    public static class ExceptionViewerPrompt
    {
        public static void PromptUser(Exception ex, string message, string caption, ExceptionPropagation propagation = ExceptionPropagation.LogAndBT)
        {
            if (propagation != ExceptionPropagation.None)
                ExceptionLogging.LogHandledException(ex, propagation == ExceptionPropagation.LogAndBT);
            if (MessageBox.Show(message, caption, MessageBoxButton.YesNo, MessageBoxImage.Error) == MessageBoxResult.Yes)
                new Csbehere.View.ExceptionViewer.ExceptionViewer(caption, ex).ShowDialog();
        }

        /// <summary>
        /// The prompt is queued on the UI thread, so a caller on any thread may use it.
        /// </summary>
        public static Task PromptUserAsync(Exception ex, string message, string caption, ExceptionPropagation propagation = ExceptionPropagation.LogAndBT) =>
            Application.Current.Dispatcher.InvokeAsync(() => PromptUser(ex, message, caption, propagation)).Task;
    }
}
