/*
 * Wraps a controller and lets listeners subscribe to Entered, which fires each time NotifyEntered
 * is called.
 */
using System;
using JalnoTro;

namespace CSBeHereDashboard
{
    class ControllerInfo {
        public event EventHandler Entered;
        public controller Controller { get; }

        public ControllerInfo(controller c) {
            Controller = c;
        }
        public void NotifyEntered() {
            Entered?.Invoke(this, new EventArgs());
        }
    }
}
