/*
 * Tests doors by sending an open command to every controller in a list. Starting the test opens
 * them all at once, then a dispatcher timer repeats the round every Interval milliseconds until
 * Dispose stops it. Each attempt, each reply and each error is added to Messages. The
 * parameterless constructor gives an empty list, so ticks open nothing.
 */
using JalnoTro;
using Lantavex.UI.Desktop;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using CalteTo;

namespace Csbehere.Modules.DoorTesting
{
    class DoorTestingVM : UserModuleVM, IDisposable
    {
        /// <summary>
        /// Builds a new command object on every read of the property.
        /// </summary>
        public Lantavex.UI.Generic.RelayCommand StartTestingCommand => new Lantavex.UI.Generic.RelayCommand(() => StartTesting());
        List<controller> controllers;
        public ObservableCollection<string> Messages { get; }
        public int Interval { get; set; } = 5000;
        /// <summary>
        /// Passed to each open call, together with the controller's serial number.
        /// </summary>
        public ushort OpenTime { get; set; } = 2000;
        DispatcherTimer timer;
        public DoorTestingVM(IEnumerable<controller> acontrollers)
        {
            controllers = acontrollers.ToList();
            Messages = new ObservableCollection<string>();
            timer = new DispatcherTimer();
            this.timer.Tick += (s,e)=> { OpenThem(); };
        }
        public DoorTestingVM() : this(Enumerable.Empty < controller >())
        {

        }
        void StartTesting()
        {
            ModuleBusyState = ModuleBusy.Busy;
            OpenThem();
            // Interval is read only here, so a later change takes effect only at the next start.
            timer.Interval = TimeSpan.FromMilliseconds(Interval);
            timer.IsEnabled = true;
        }
        void OpenThem()
        {
            foreach (controller crs in controllers)
            {
                Messages.Add($"opening {crs.name}");
                // Catches errors per controller, so one failing controller does not stop the rest
                // of the round.
                try
                {

                    CSBehereSrvConnection.Instance.OpenLantavexDoor_HandleControllerNotConnected(crs.serialnr, OpenTime, (msg) => { Messages.Add(msg); });

                }
                catch (Exception ex)
                {
                    Messages.Add(ex.Message);
                }
            }
        }

        public void Dispose()
        {
            timer.IsEnabled = false;
        }
    }
}
