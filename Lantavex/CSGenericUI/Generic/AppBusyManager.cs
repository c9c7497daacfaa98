using System;
using System.Windows.Input;
using System.Windows.Threading;

namespace Lantavex.UI.Generic
{
    /// <summary>
    /// Shows the wait cursor while the application works: SetBusyState sets it, and it is cleared as soon as the
    /// dispatcher becomes idle again.
    /// </summary>
    public static class AppBusyManager
    {
        public static bool IsBusy { get; private set; }

        public static void SetBusyState() => SetBusyState(true);

        private static void SetBusyState(bool busy)
        {
            if (busy == IsBusy) return;
            IsBusy = busy;
            Mouse.OverrideCursor = busy ? Cursors.Wait : null;
            if (busy)
                new DispatcherTimer(TimeSpan.Zero, DispatcherPriority.ApplicationIdle, (s, e) =>
                {
                    ((DispatcherTimer)s).Stop();
                    SetBusyState(false);
                }, Dispatcher.CurrentDispatcher);
        }
    }
}
