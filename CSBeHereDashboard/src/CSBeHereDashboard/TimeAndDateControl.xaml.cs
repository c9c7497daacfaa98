/*
 * Shows the current date and time in short format, refreshed by a dispatcher timer that runs only
 * while the control is loaded.
 */
using System;
using System.Windows.Controls;
using System.Windows.Threading;

namespace CSBeHereDashboard
{
    /// <summary>
    /// Interaction logic for TimeAndDateControl.xaml
    /// </summary>
    public partial class TimeAndDateControl : UserControl
    {
        public TimeAndDateControl()
        {
            InitializeComponent();
            UpdateValues();
            // Ticks every 100 ms so a change of minute appears about a tenth of a second late at
            // most.
            var timer = new DispatcherTimer(TimeSpan.FromMilliseconds(100), DispatcherPriority.Normal, TimerTicker, this.Dispatcher);
            Loaded += (s, e) => { UpdateValues(); timer.Start(); };
            Unloaded += (s, e) => timer.Stop();
        }

        private void TimerTicker(object sender, EventArgs e)
        {
            UpdateValues();
        }

        private void UpdateValues()
        {
            Date.Text = DateTime.Now.ToString("d");
            Time.Text = DateTime.Now.ToString("t");
        }
    }
}
