/*
 * Tracks which screen or dialog the terminal's main window is in as a state machine over AppState,
 * together with the dialog or toggle button of that state and when the state was entered.
 * SetNextWindow, SetEnterAdmWindow, SetButton and ButtonProcessed check the current state and
 * throw on moves they refuse; the other transitions do no check. Calls that close a dialog only
 * set its DialogResult and leave the state alone, which changes when a Finalize method is called
 * after the dialog returns.
 */
using JalnoTro;
using System;
using System.Windows.Controls.Primitives;

namespace VelveVel
{
    /// <summary>
    /// Stav zpracování terminálu po načtení konfigurace musí být konečně automat
    /// </summary>
    public class MainWindowState
    {
        /// <summary>
        /// Every read and write runs ValidateCurrentState; a write also restamps CurrentStateFrom,
        /// even when the value is unchanged.
        /// </summary>
        public AppState CurrentState
        {
            get
            {
                ValidateCurrentState();
                return _currentState;
            }
            private set
            {
                _currentState = value;
                CurrentStateFrom = DateTime.Now;
                ValidateCurrentState();
            }
        }

        AppState _currentState;

        /// <summary>
        /// Accepts exactly the eight listed states; any other value, such as an integer cast to
        /// AppState, throws.
        /// </summary>
        private void ValidateCurrentState()
        {
            switch (_currentState)
            {
                case AppState.Initializing:
                case AppState.Normal:
                case AppState.Button:
                case AppState.NextWindow:
                case AppState.NextWindowButton:
                case AppState.EnterAdmWindow:
                case AppState.TemporaryText:
                case AppState.AdminWindow:
                    return;

                default:
                    throw new Exception(string.Format("Unknown _currentState {0}", _currentState));
            }
        }

        /// <summary>
        /// Time since the current state was entered, e.g. 7 seconds for a state set 7 seconds ago;
        /// ResetCurrentStateCounter restarts it without changing the state.
        /// </summary>
        public TimeSpan CurrentRunTime { get { return DateTime.Now - CurrentStateFrom; } }

        public NextWindow nextwindow { get; private set; }

        public EnterAdmWindow enteradmwindow { get; private set; }

        /// <summary>
        /// Set by FailEnterAdmin or DoEnterAdmin; null until one of them runs, and no method here
        /// clears it.
        /// </summary>
        public bool? enteradminsucceeded { get; private set; }

        public AdminWindow adminwindow { get; private set; }

        public ToggleButton button { get; private set; }

        /// <summary>
        /// True for the four states in which a modal window (next window, PIN entry or admin) is
        /// open.
        /// </summary>
        public bool PopupPresent
        {
            get
            {
                switch (CurrentState)
                {
                    case AppState.Initializing:
                    case AppState.Normal:
                    case AppState.Button:
                    case AppState.TemporaryText:
                        return false;

                    case AppState.NextWindow:
                    case AppState.NextWindowButton:
                    case AppState.EnterAdmWindow:
                    case AppState.AdminWindow:
                        return true;

                    default:
                        throw new Exception(string.Format("Unknown CurrentState {0}", CurrentState));
                }
            }
        }

        public DateTime CurrentStateFrom { get; private set; } = DateTime.Now;

        /// <summary>
        /// Allowed only from Normal, Button or TemporaryText; coming from Button drops the pending
        /// button, and every other state, Initializing included, throws.
        /// </summary>
        public void SetNextWindow(NextWindow nw)
        {
            if (nw == null) throw new ArgumentNullException("nw");
            switch (CurrentState)
            {
                case AppState.Button:
                case AppState.Normal:
                case AppState.TemporaryText:
                    if (CurrentState == AppState.Button) button = null;
                    nextwindow = nw;
                    CurrentState = AppState.NextWindow;
                    break;

                case AppState.Initializing:
                case AppState.NextWindow:
                case AppState.NextWindowButton:
                case AppState.EnterAdmWindow:
                case AppState.AdminWindow:
                    throw new Exception(string.Format("Unsupported CurrentState {0} for change to NextWindow", CurrentState));

                default:
                    throw new Exception(string.Format("Unknown CurrentState {0}", CurrentState));
            }
        }

        /// <summary>
        /// Same rules as SetNextWindow, except that Initializing falls to the default branch and
        /// throws with the unknown-state message.
        /// </summary>
        public void SetEnterAdmWindow(EnterAdmWindow eaw)
        {
            if (eaw == null) throw new ArgumentNullException("eaw");
            switch (CurrentState)
            {
                case AppState.Button:
                case AppState.Normal:
                case AppState.TemporaryText:
                    if (CurrentState == AppState.Button) button = null;
                    enteradmwindow = eaw;
                    CurrentState = AppState.EnterAdmWindow;
                    break;

                case AppState.NextWindow:
                case AppState.NextWindowButton:
                case AppState.EnterAdmWindow:
                case AppState.AdminWindow:
                    throw new Exception(string.Format("Unsupported CurrentState {0} for change to NextWindow", CurrentState));

                default:
                    throw new Exception(string.Format("Unknown CurrentState {0}", CurrentState));
            }
        }

        /// <summary>
        /// The button's Tag must hold terminal_buttons for the HighlightNow check. From Normal or
        /// TemporaryText a false result selects the button, while true changes nothing; from
        /// Button, true returns to Normal and false swaps in the new button and restarts the timer.
        /// </summary>
        public void SetButton(ToggleButton tb)
        {
            if (tb == null) throw new ArgumentNullException("tb");
            switch (CurrentState)
            {
                case AppState.Normal:
                case AppState.TemporaryText:
                    if (!((terminal_buttons)tb.Tag).HighlightNow())
                    {
                        button = tb;
                        CurrentState = AppState.Button;
                    }
                    break;

                case AppState.Button:
                    if (((terminal_buttons)tb.Tag).HighlightNow())
                    {
                        button = null;
                        CurrentState = AppState.Normal;
                    }
                    else
                    {
                        button = tb;
                        CurrentState = AppState.Button;
                    }
                    break;

                // While a next window is open, the button is stored without consulting
                // HighlightNow.
                case AppState.NextWindow:
                case AppState.NextWindowButton:
                    button = tb;
                    CurrentState = AppState.NextWindowButton;
                    break;

                case AppState.EnterAdmWindow:
                case AppState.AdminWindow:
                    throw new Exception(string.Format("Unsupported CurrentState {0} for SetButton", CurrentState));

                default:
                    throw new Exception(string.Format("Unknown CurrentState {0}", CurrentState));
            }
        }

        public void StopButton()
        {
            button = null;
            CurrentState = AppState.Normal;
        }

        /// <summary>
        /// The two next-window finalizers differ only in the target state: a cancel returns to
        /// Normal, a confirmation goes to TemporaryText.
        /// </summary>
        public void FinalizeCancelledNextWindow()
        {
            nextwindow = null;
            button = null;
            CurrentState = AppState.Normal;
        }

        internal void FinalizeConfirmedNextWindow()
        {
            nextwindow = null;
            button = null;
            CurrentState = AppState.TemporaryText;
        }

        public void ButtonProcessed()
        {
            switch (CurrentState)
            {
                // A processed press leads to temporary text; when already in TemporaryText, this
                // restarts its timer.
                case AppState.Normal:
                case AppState.TemporaryText:
                    CurrentState = AppState.TemporaryText;
                    break;

                case AppState.Button:
                    button = null;
                    CurrentState = AppState.TemporaryText;
                    break;

                // Closes the open next window as confirmed but keeps the state, which only a later
                // call such as FinalizeConfirmedNextWindow changes.
                case AppState.NextWindow:
                case AppState.NextWindowButton:
                    nextwindow.DialogResult = true;
                    break;

                case AppState.EnterAdmWindow:
                case AppState.AdminWindow:
                    throw new Exception(string.Format("Unsupported CurrentState {0} when processing button!", CurrentState));

                default:
                    throw new Exception(string.Format("Unexpected state {0} when processing button!", CurrentState));
            }
        }

        /// <summary>
        /// No state check is made, so this returns to Normal from any state.
        /// </summary>
        internal void StopTemporaryText()
        {
            CurrentState = AppState.Normal;
        }

        /// <summary>
        /// Setting DialogResult closes the PIN dialog shown with ShowDialog; the state stays
        /// EnterAdmWindow until a Finalize or SetAdminWindow call.
        /// </summary>
        internal void FailEnterAdmin()
        {
            enteradmwindow.DialogResult = true;
            enteradminsucceeded = false;
        }

        internal void DoEnterAdmin()
        {
            enteradmwindow.DialogResult = true;
            enteradminsucceeded = true;
        }

        /// <summary>
        /// A cancelled PIN dialog returns to Normal, whereas FinalizeFailedEnterAdmWindow goes to
        /// TemporaryText.
        /// </summary>
        public void FinalizeCancelledEnterAdmWindow()
        {
            enteradmwindow = null;
            CurrentState = AppState.Normal;
        }

        public void FinalizeFailedEnterAdmWindow()
        {
            enteradmwindow = null;
            CurrentState = AppState.TemporaryText;
        }

        /// <summary>
        /// No state check: moves to AdminWindow from any state and drops the PIN window reference.
        /// </summary>
        public void SetAdminWindow(AdminWindow aw)
        {
            if (aw == null) throw new ArgumentNullException("aw");
            enteradmwindow = null;
            adminwindow = aw;
            CurrentState = AppState.AdminWindow;
        }

        internal void FinalizeAdmWindow()
        {
            adminwindow = null;
            CurrentState = AppState.Normal;
        }

        internal void ResetCurrentStateCounter()
        {
            CurrentStateFrom = DateTime.Now;
        }

        internal void SetNormal()
        {
            CurrentState = AppState.Normal;
        }

        /// <summary>
        /// While Initializing, SetNextWindow, SetEnterAdmWindow, SetButton and ButtonProcessed all
        /// throw.
        /// </summary>
        internal void TryingToInitialize()
        {
            CurrentState = AppState.Initializing;
        }

        /// <summary>
        /// An open dialog is closed with false, checked in order next window, PIN window, admin
        /// window, and the state is left for its Finalize call; only with no dialog open does it
        /// drop the button and switch straight to TemporaryText.
        /// </summary>
        internal void SetTemporaryText()
        {
            if (nextwindow != null) nextwindow.DialogResult = false;
            else if (enteradmwindow != null) enteradmwindow.DialogResult = false;
            else if (adminwindow != null) adminwindow.DialogResult = false;
            else
            {
                button = null;
                CurrentState = AppState.TemporaryText;
            }
        }
    }
}
