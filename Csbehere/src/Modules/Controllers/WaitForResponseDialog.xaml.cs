/*
 * Window whose progress bar fills over a given wait time. StartWait starts a timer that advances
 * the bar, and StopWait or Dispose fills it, stops the timer and closes the window.
 */
using System;
using System.Timers;
using System.Windows;
namespace Csbehere.Modules.Controllers
{
    /// <summary>
    /// Interakční logika pro WaitForResponseDialog.xaml
    /// </summary>
	public partial class WaitForResponseDialog : Window, IDisposable
	{
        Timer timer;
        DateTime waitstart;
        int waitlength;
        public WaitForResponseDialog()
		{
			this.InitializeComponent();
		}
        public void StartWait(int ms)
        {
            progress.Value = 0;
            waitstart = DateTime.Now;
            waitlength = ms;
            // A repeated StartWait unhooks and disposes the previous timer first.
            if (timer != null)
            {
                timer.Elapsed -= Timer_Elapsed;
                timer.Dispose();
            }
            // Splits the wait into about Maximum ticks; for example, 5000 ms with Maximum 100
            // gives 50 ms.
            timer = new Timer(ms / progress.Maximum);
            timer.Elapsed += Timer_Elapsed;
            timer.Start();
        }
        public void StopWait()
        {
            progress.Value = progress.Maximum;
            if (timer != null)
            {
                timer.Elapsed -= Timer_Elapsed;
                timer.Stop();
                timer = null;
            }
            Close();
        }

        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The timer fires off the UI thread, so the bar is updated through its Dispatcher. The
            // value comes from elapsed time and is clamped at Maximum; for example, 2500 ms into a
            // 5000 ms wait with Maximum 100 gives 50.
            progress.Dispatcher.Invoke(new Action(() =>
            {
                double progressval = (DateTime.Now - waitstart).TotalMilliseconds * progress.Maximum / waitlength;
                if (progressval < progress.Maximum)
                {
                    progress.Value = progressval;
                }
                else
                {
                    progress.Value = progress.Maximum;
                }
            }));
        }

        public void Dispose()
        {
            StopWait();
        }
    }

}
