/*
 * Runs a terminal's main window. It loads the terminal and its buttons from the database by
 * shortcut, builds toggle buttons into the left and right grids, and handles chip reads by
 * checking the chosen activity with the server or opening a login link. A 100 ms DispatcherTimer
 * drives everything time-based through the shared MainWindowState: the clock, button sizes and
 * checks, countdowns, initialization retries and deferred refreshes. Chip reads, reader errors and
 * the dialog buttons all branch on state.CurrentState. allbuttons and emptyrows record what
 * CreateUI added, so a rebuild can remove it first.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JalnoTro;
using CalteTo;
using Csbehere.commoncs;
using Csbehere.Utils.ChipReaders;
using MilaLio;
using MilaLio.Logging;

namespace VelveVel
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Set once in the constructor. TryInit uses it to find the terminal row, and
        /// SingleOrDefault throws if more than one terminal has this shortcut.
        /// </summary>
        private readonly string terminalshortcut;
        /// <summary>
        /// Stays null until TryInit finds the terminal, so CreateUI, RefreshUI, ProcessPin and the
        /// timer's admin prompt all rely on initialization having succeeded first.
        /// </summary>
        private terminal terminal; // null if not configured
        /// <summary>
        /// Set when the terminal changed while the window was busy in a non-Normal state. The timer
        /// then calls RefreshUI on the first tick that finds the state Normal again.
        /// </summary>
        private bool pendinguirefresh;



        /// <summary>
        /// Inserts one star-sized row and one ToggleButton per configured button of the given
        /// place, in the order the query returns them, starting at row 0. It then pads with empty
        /// rows up to minrows. With no buttons and minrows 6, six empty rows are added. The
        /// parameter hides the terminal field, so callers pass the terminal explicitly.
        /// </summary>
        private void CreateButtons(terminal terminal, Grid gr, TerminalButtonPlace bplace, Style buttonstyle, int minrows)
        {

            int index = 0;
            // Each button keeps its terminal_buttons record in Tag. The timer, the chip handler
            // and ProcessButton cast Tag back to read the highlight, type, caption and url.
            foreach (terminal_buttons s in terminal.terminal_buttons.Where(tb => tb.place == bplace))
            {
                RowDefinition row = new RowDefinition();
                // Rows are inserted at the running index rather than appended, so the new rows
                // come before any rows the grid already defines.
                gr.RowDefinitions.Insert(index, row);
                System.Windows.Controls.Primitives.ToggleButton btn = new System.Windows.Controls.Primitives.ToggleButton
                {
                    Content = s.caption,
                    Style = buttonstyle,
                    Background = Utils.BrushFromInt(s.backgroundcolor),
                    Foreground = Utils.BrushFromInt(s.fontcolor),
                    Tag = s,
                };
                // Only direct user clicks go through Button_Click. When the timer sets IsChecked
                // in code, no Click event is raised.
                btn.Click += (sender, e) => Button_Click(sender, e);
                Grid.SetRow(btn, index);
                gr.Children.Add(btn);
                // Each button is recorded with its row so the timer can resize that row and
                // CreateUI can remove both later.
                allbuttons.Add(btn, row);

                index++;
            }
            //fill empty rows, so there are always at least minrows rows
            while (index < minrows)
            {
                RowDefinition rd = new RowDefinition();
                gr.RowDefinitions.Insert(index, rd);
                // Filler rows are tracked apart from the button rows so that CreateUI can remove
                // them on a rebuild without touching rows defined elsewhere.
                emptyrows.Add(rd);
                index++;
            }
        }



        /// <summary>
        /// Holds only the main window's buttons, each mapped to its grid row. The NextWindow keeps
        /// its own map, which the timer and chip handler read through state.nextwindow.
        /// </summary>
        private readonly Dictionary<System.Windows.Controls.Primitives.ToggleButton, RowDefinition> allbuttons =
            new Dictionary<System.Windows.Controls.Primitives.ToggleButton, RowDefinition>();

        private readonly List<RowDefinition> emptyrows = new List<RowDefinition>();

        private readonly MainWindowState state = new MainWindowState();
        /// <summary>
        /// Each wait time is compared against state.CurrentRunTime on every timer tick. When the
        /// limit is reached, the timed state is ended or its dialog is closed with DialogResult
        /// false.
        /// </summary>
        private readonly TimeSpan ButtonWaitTime = TimeSpan.FromSeconds(5);
        private readonly TimeSpan NextWindowWaitTime = TimeSpan.FromSeconds(5);
        private readonly TimeSpan EnterAdmWindowWaitTime = TimeSpan.FromSeconds(5);
        private readonly TimeSpan TemporaryTextWaitTime = TimeSpan.FromSeconds(3);
        private readonly TimeSpan NextInitializeAttemptTime = TimeSpan.FromSeconds(10);

        public MainWindow(string aterminalshortcut)
        {
            InitializeComponent();
            terminalshortcut = aterminalshortcut;
            

            // Starts at once with IsEnabled true. It ticks every 100 ms on the UI dispatcher, so
            // the countdown text rounds up to whole seconds.
            System.Windows.Threading.DispatcherTimer dt = new System.Windows.Threading.DispatcherTimer {Interval = TimeSpan.FromMilliseconds(100), IsEnabled = true};
            dt.Tick += TimerTicked;

            ChipReader chipreader = new ChipReader();
            chipreader.ChipRead += Chipreader_ChipRead;
            chipreader.ErrorOccured += Chipreader_ErrorOccured;
            chipreader.StartReading();
            // HardwareReading reports whether a physical reader works, and readererror is not used
            // here. The salmon background lasts only until CreateUI sets the terminal's own
            // background colour.
            if (!chipreader.HardwareReading(out string readererror))
            {
                Background = new SolidColorBrush(Colors.LightSalmon);
            }
            LastPerson.Text = "Připojuji se k serveru...";
            // BeginInvoke queues TryInit on the dispatcher, so it runs after the constructor
            // returns and the window can show the connecting text first.
            Dispatcher.BeginInvoke(new Action(() => { TryInit(); }));//spustit inicializaci ASAP po otevreni okna

        }


        /// <summary>
        /// Sets the state to initializing, then connects, loads the terminal with its buttons,
        /// subscribes to change notices and builds the UI. SetNormal runs only if every step
        /// succeeds. On any exception the message goes to LastPerson and the state is left as it
        /// was, so the timer retries after NextInitializeAttemptTime.
        /// </summary>
        public void TryInit()
        {//any error is displayed in lastpersontext
            state.TryingToInitialize();
            try
            {
                // The callback, whenever the library calls it, schedules an application shutdown
                // on the dispatcher at Normal priority instead of closing the app directly.
                CalteTo.CalteTo.SetupDbContext(DraviRaSrvConnection.Instance, () => Application.Current.Dispatcher.BeginInvokeShutdown(System.Windows.Threading.DispatcherPriority.Normal));
                using (CsbehereDbContext dbctx = new CsbehereDbContext())
                {
                    // Include loads terminal_buttons eagerly, so CreateButtons can still enumerate
                    // them after the context is disposed.
                    terminal = dbctx.terminals.Include(t => t.terminal_buttons).SingleOrDefault(t => t.shortcut == terminalshortcut);
                    if (terminal == null) throw new Exception("Terminál " + terminalshortcut + " nenalezen!");
                }
                // Subscribes only after the terminal is known. The callback, terminalchanged,
                // hands its work to the dispatcher before touching any UI.
                DBStateMonitor.MonitorTerminalChanges(terminal.terminalid, terminalchanged);

                CreateUI();
                state.SetNormal();
            }
            catch (Exception e)
            {
                LastPerson.Text = e.Message;
            }
        }

        #region gui
        /// <summary>
        /// Requires terminal to be set. It removes every button and row recorded from the previous
        /// build, through each item's parent grid, and clears both collections. It then applies the
        /// font, the colours and fresh buttons, so repeated calls do not pile up rows.
        /// </summary>
        private void CreateUI()
        {
            //Destroy current UI
            foreach (KeyValuePair<System.Windows.Controls.Primitives.ToggleButton, RowDefinition> row in allbuttons)
            {
                ((Grid)row.Key.Parent).Children.Remove(row.Key);
                ((Grid)row.Value.Parent).RowDefinitions.Remove(row.Value);
            }
            allbuttons.Clear();
            foreach (RowDefinition row in emptyrows)
            {
                ((Grid)row.Parent).RowDefinitions.Remove(row);
            }
            emptyrows.Clear();
            //Create new UI
            FontFamily = new FontFamily(terminal.fontfamily);
            Background = Utils.BrushFromInt(terminal.backgroundcolor);

            CreateButtons(terminal, LeftGrid, TerminalButtonPlace.Left, (Style)FindResource("LeftToggleButtonStyle"), 2);
            // The status border and the clock take the last two rows of the left grid, whatever
            // its row count after insertion. A minimum of 2 makes sure those rows exist even with
            // no left buttons.
            Grid.SetRow(LastPersonBorder, LeftGrid.RowDefinitions.Count - 2);
            Grid.SetRow(DateTimeGrid, LeftGrid.RowDefinitions.Count - 1);

            // The right grid keeps at least 6 rows, and its last row holds the panel of the
            // extra-options button.
            CreateButtons(terminal, RightGrid, TerminalButtonPlace.Right, (Style)FindResource("RightToggleButtonStyle"), 6);
            Grid.SetRow(DalsiMoznostiGrid, RightGrid.RowDefinitions.Count - 1);


            DalsiMoznostiButton.Background = Utils.BrushFromInt(terminal.openpopupbackgroundcolor);
            DalsiMoznostiButton.Foreground = Utils.BrushFromInt(terminal.openpopupfontcolor);
        }

        /// <summary>
        /// Clears the pending flag before reloading, so a change that arrives during the rebuild
        /// sets it again instead of being lost. The terminal is reloaded by id, not by shortcut,
        /// using the id of the copy already loaded.
        /// </summary>
        private void RefreshUI()
        {
            //can only be called when UI is finalized!

            pendinguirefresh = false;
            using (CsbehereDbContext dbctx = new CsbehereDbContext()) terminal = dbctx.terminals.Include(t => t.terminal_buttons).SingleOrDefault(t => t.terminalid == terminal.terminalid);
            CreateUI();
        }



        /// <summary>
        /// Makes no decision on the calling thread. The check and the refresh both run on the
        /// dispatcher, so pendinguirefresh and the grids are only touched there.
        /// </summary>
        private void terminalchanged()
        {
            Dispatcher.BeginInvoke(new Action(() => {
                // A rebuild outside Normal would replace buttons that a countdown or an open
                // dialog may still reference. So in any other state the refresh is only marked as
                // pending.
                if (state.CurrentState == AppState.Normal) RefreshUI(); else pendinguirefresh = true;
            }));
        }


        #endregion


        public void Button_Click(object sender, RoutedEventArgs e)
        {//only called on button click, not on indirect check
            // The state remembers this exact button. In the Button and NextWindowButton states the
            // timer checks only that button, and a chip read processes it regardless of the other
            // buttons' IsChecked values.
            state.SetButton((System.Windows.Controls.Primitives.ToggleButton)sender);
        }


        #region timerticked :D

        /// <summary>
        /// Runs every 100 ms. It updates the clock and row heights, then works through nested
        /// switches joined by goto. The outer switch also sizes the next window's rows; the second
        /// ends expired timed states; the third sets which buttons are checked; the last enables
        /// buttons, shows the countdown text and runs a pending refresh. Every known state passes
        /// through all four levels.
        /// </summary>
        private void TimerTicked(object sender, EventArgs e)
        {
            void SizeButtons(IEnumerable<KeyValuePair<System.Windows.Controls.Primitives.ToggleButton, RowDefinition>> buttons)
            {
                // A highlighted button's row gets 2 star units and the others get 1. With three
                // buttons and one highlighted, that row takes 2/4 of the star space and each of
                // the others takes 1/4.
                foreach (KeyValuePair<System.Windows.Controls.Primitives.ToggleButton, RowDefinition> b in buttons) b.Value.Height = new GridLength(((terminal_buttons)b.Key.Tag).HighlightNow() ? 2 : 1, GridUnitType.Star);
            }

            CurrentTime.Text = DateTime.Now.ToString("HH:mm:ss");
            CurrentDate.Text = DateTime.Now.ToString("d.M.yyyy");

            SizeButtons(allbuttons);


            //priority 1: show status
            switch (state.CurrentState)
            {
                case AppState.NextWindow:
                case AppState.NextWindowButton:
                    SizeButtons(state.nextwindow.allbuttons);
                    // After sizing the next window's rows, control jumps into the shared case list
                    // so these two states also get the timeout and display handling below.
                    goto case AppState.Initializing;
                default:
                    throw new Exception("Unknown CurrentState");
                case AppState.Initializing:
                case AppState.Normal:
                case AppState.Button:
                case AppState.EnterAdmWindow:
                case AppState.TemporaryText:
                case AppState.AdminWindow:
                    //priority 1: Evaluate state and switch to normal if time expires (Except for one-off things like admin window)
                    switch (state.CurrentState)
                    {
                        case AppState.Initializing:
                            // This is the retry path for a failed TryInit. A failure leaves the
                            // state in Initializing, so a new attempt runs once CurrentRunTime
                            // reaches 10 s.
                            if (state.CurrentRunTime >= NextInitializeAttemptTime) TryInit();
                            goto case AppState.Normal;

                        case AppState.Button:
                            if (state.CurrentRunTime >= ButtonWaitTime) state.StopButton();
                            goto case AppState.Normal;
                        case AppState.NextWindow:
                            // Setting DialogResult on the modal NextWindow closes it, and
                            // ShowDialog in DalsiMoznostiButton_Click then returns false, which
                            // leads to the cancel path.
                            if (state.CurrentRunTime >= NextWindowWaitTime) state.nextwindow.DialogResult = false;
                            goto case AppState.Normal;
                        case AppState.NextWindowButton:
                            if (state.CurrentRunTime >= ButtonWaitTime) state.nextwindow.DialogResult = false;
                            goto case AppState.Normal;
                        case AppState.EnterAdmWindow:
                            // Closes the admin entry dialog as cancelled. AdminButton_Click then
                            // calls FinalizeCancelledEnterAdmWindow.
                            if (state.CurrentRunTime >= EnterAdmWindowWaitTime) state.enteradmwindow.DialogResult = false;
                            goto case AppState.Normal;
                        case AppState.TemporaryText:
                            // After 3 s the error or status text set through SetTemporaryText is
                            // ended, and the next tick runs the Normal display, which clears
                            // LastPerson.
                            if (state.CurrentRunTime >= TemporaryTextWaitTime) state.StopTemporaryText();
                            goto case AppState.Normal;
                        default:
                            throw new Exception($"Unknown CurrentState {state.CurrentState}");

                        case AppState.Normal:
                        case AppState.AdminWindow:
                            //normal state terminal set by server
                            switch (state.CurrentState)
                            {
                                case AppState.Normal:
                                case AppState.TemporaryText:
                                    // When no button is selected manually, each button's checked
                                    // state follows its schedule. These are the IsChecked values a
                                    // chip read in the Normal or TemporaryText state processes.
                                    foreach (System.Windows.Controls.Primitives.ToggleButton btn in allbuttons.Keys) btn.IsChecked = ((terminal_buttons)btn.Tag).HighlightNow();
                                    goto case AppState.Initializing;
                                case AppState.Button:
                                    // Only the clicked button stays checked. Any scheduled
                                    // highlight is overridden until the button wait ends.
                                    foreach (System.Windows.Controls.Primitives.ToggleButton btn in allbuttons.Keys) btn.IsChecked = state.button == btn;
                                    goto case AppState.Initializing;
                                case AppState.NextWindow:
                                    SizeButtons(state.nextwindow.allbuttons);
                                    // The main buttons are unchecked while the next window is
                                    // open, so only that window's buttons show as selected.
                                    foreach (System.Windows.Controls.Primitives.ToggleButton btn in allbuttons.Keys) btn.IsChecked = false;
                                    foreach (System.Windows.Controls.Primitives.ToggleButton btn in state.nextwindow.allbuttons.Keys) btn.IsChecked = ((terminal_buttons)btn.Tag).HighlightNow();
                                    goto case AppState.Initializing;
                                case AppState.NextWindowButton:
                                    SizeButtons(state.nextwindow.allbuttons);
                                    foreach (System.Windows.Controls.Primitives.ToggleButton btn in allbuttons.Keys) btn.IsChecked = false;
                                    foreach (System.Windows.Controls.Primitives.ToggleButton btn in state.nextwindow.allbuttons.Keys) btn.IsChecked = state.button == btn;
                                    goto case AppState.Initializing;
                                case AppState.EnterAdmWindow:
                                case AppState.AdminWindow:
                                    foreach (System.Windows.Controls.Primitives.ToggleButton btn in allbuttons.Keys) btn.IsChecked = false;
                                    goto case AppState.Initializing;
                                default:
                                    throw new Exception("Unknown CurrentState");

                                case AppState.Initializing:
                                    // Both dialog buttons stay disabled until initialization
                                    // succeeds, because their handlers rely on the terminal being
                                    // loaded.
                                    DalsiMoznostiButton.IsEnabled = state.CurrentState != AppState.Initializing;
                                    AdminButton.IsEnabled = state.CurrentState != AppState.Initializing;
                                    switch (state.CurrentState)
                                    {
                                        case AppState.Normal:
                                            LastPerson.Text = "";
                                            break;
                                        case AppState.Button:
                                        case AppState.NextWindowButton:
                                            // The remaining time is rounded up. With 5 s allowed
                                            // and 1.2 s used, 3.8 becomes 4, and 0.1 s left still
                                            // shows 1 s.
                                            LastPerson.Text = $"{state.button.Content}: Přiložte čip ({Math.Ceiling((ButtonWaitTime - state.CurrentRunTime).TotalSeconds):0} s)";
                                            break;
                                        case AppState.NextWindow:
                                            LastPerson.Text = "Vyberte další možnost (" + Math.Ceiling((NextWindowWaitTime - state.CurrentRunTime).TotalSeconds).ToString("0") + " s)";
                                            break;
                                        case AppState.EnterAdmWindow:
                                            // The PIN prompt appears only if the terminal has an
                                            // administration PIN. Otherwise only an
                                            // administrator's chip is asked for.
                                            if (terminal.administrationpin == null) LastPerson.Text = "Přiložte čip správce (" + Math.Ceiling((EnterAdmWindowWaitTime - state.CurrentRunTime).TotalSeconds).ToString("0") + " s)";
                                            else LastPerson.Text = "Zadejte PIN/Přiložte čip správce (" + Math.Ceiling((EnterAdmWindowWaitTime - state.CurrentRunTime).TotalSeconds).ToString("0") + " s)";
                                            break;
                                        case AppState.AdminWindow:
                                            LastPerson.Text = "Administrátorské úkony";
                                            break;
                                        default:
                                            throw new Exception("Unknown CurrentState");

                                        case AppState.Initializing:
                                        case AppState.TemporaryText:
                                            //no special run-time display
                                            break;
                                    }
                                    // The refresh waits until this point, after the display work,
                                    // and only in Normal, so no rebuild happens while a timed
                                    // state is counting down.
                                    if (pendinguirefresh && state.CurrentState == AppState.Normal) RefreshUI();
                                    break;
                            }
                            break;
                    }
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Handles each chip read by current state. In the button states it checks the selected
        /// activity for this chip; in admin entry it checks the chip owner's roles; in Initializing
        /// and AdminWindow it ignores the chip. Any exception from processing is shown, logged and
        /// held as temporary text, except in Initializing. The value returned is false on every
        /// path.
        /// </summary>
        private bool Chipreader_ChipRead(KeyTechId keytechid, byte[] chipid)
        {
            authentication GetAuthentication(CsbehereDbContext dbctx, int authenticationid)
            {
                // Single throws if the authentication id returned by the server has no row. That
                // exception reaches the handler's catch.
                return dbctx.authentications.Include(a => a.person.persongroup).Single(a => a.authenticationid == authenticationid);
            }

            string GetPersonText(person p)
            {
                // Builds the display name, adding the group name after a comma only when the
                // person has a group.
                if (p.persongroup == null) return p.firstnamelastname;
                else return p.firstnamelastname + ", " + p.persongroup.name;
            }
            // Processes one selected button. First it looks up the personkey for the chip,
            // reporting an unknown chip if there is none. A Passthrough button asks the server
            // whether the chip may pass and shows the result. A Weblink button issues a login
            // token for the chip's person and opens the button's url with it.
            void ProcessButton(System.Windows.Controls.Primitives.ToggleButton checkedbutton) // can throw
            {
                terminal_buttons tb = (terminal_buttons)checkedbutton.Tag;

                personkey pk;
                using (CsbehereDbContext dbctx = new CsbehereDbContext())
                {
                    pk = personkey.FindPersonKey(dbctx, dbctx.personkeys, keytechid, chipid);
                }
                if (pk == null)
                {
                    LastPerson.Text = $"{tb.caption}: Neznámý čip";
                    return;
                }

                switch (tb.buttontype)
                {
                    case ButtonType.Passthrough:
                        bool passed;
                        int authenticationid;
                        try
                        {
                            passed = DraviRaSrvConnection.Instance.TryPassTerminalButton(tb.terminalbuttonid, pk.personkeyid, out authenticationid);
                        }
                        catch (System.ServiceModel.EndpointNotFoundException) { LastPerson.Text = "Přístup odepřen, server není dostupný!"; break; }
                        if (passed)
                        {
                            using (CsbehereDbContext dbctx2 = new CsbehereDbContext())
                            {
                                authentication authentication2 = GetAuthentication(dbctx2, authenticationid);
                                // The server's authentication record must belong to the same
                                // person the chip resolved to. A mismatch throws, and the catch
                                // shows and logs it.
                                if (authentication2.personid != pk.personid) throw new InvalidOperationException($"cip patri jine osobe ({pk.personid}) nez novy povoleny pruchod ({authentication2.personid})?! ");
                                if (authentication2.person == null) LastPerson.Text = $"{tb.caption}: Čip není přiřazen, přístup povolen";
                                else LastPerson.Text = $"{tb.caption}: {GetPersonText(authentication2.person)}";
                            }
                        }
                        else
                        {
                            using (CsbehereDbContext dbctx2 = new CsbehereDbContext())
                            {
                                authentication authentication2 = GetAuthentication(dbctx2, authenticationid);
                                if (authentication2.personid != pk.personid) throw new InvalidOperationException($"cip patri jine osobe ({pk.personid}) nez novy zakazany pruchod ({authentication2.personid})?! ");
                                if (authentication2.person == null) LastPerson.Text = $"{tb.caption}: Čip není přiřazen, přístup odepřen";
                                else LastPerson.Text = $"{tb.caption}: {GetPersonText(authentication2.person)} - přístup odepřen";
                            }
                        }
                        break;
                    case ButtonType.Weblink:
                        if (pk.personid == null) LastPerson.Text = $"{tb.caption}: Čip není přiřazen!";
                        else
                        {
                            person p;
                            using (CsbehereDbContext dbctx = new CsbehereDbContext())
                            {
                                p = dbctx.persons.Find(pk.personid);
                                if (p == null) throw new ApplicationException("cip je prirazen osobe, ale osoba nebyla nalezena?!");
                                // The new token is saved before the browser opens, so the page
                                // receives a token that is already in the database.
                                p.GenerateLoginToken();
                                dbctx.SaveChanges();
                            }

                            UriBuilder ub = new UriBuilder(tb.url);
                            // Setting Query replaces any query in the configured url, leaving
                            // logintoken as the only parameter. The token is URL-encoded so
                            // special characters survive.
                            ub.Query = "logintoken=" + System.Net.WebUtility.UrlEncode(p.logintoken);

                            new Browser { Owner = this }.ShowUrlWithoutCookies(ub.Uri);
                        }
                        break;
                    default:
                        throw new ApplicationException("unsupported button type!");
                }
            }
            // With none or several buttons checked, nothing is submitted. The chip is looked up
            // only to name its owner, or to say it is unknown or unassigned, in the message.
            // Exactly one checked button goes on to ProcessButton.
            void ProcessButtons(List<System.Windows.Controls.Primitives.ToggleButton> checkedbuttons)
            {
                switch (checkedbuttons.Count)
                {
                    case 0:
                        using (CsbehereDbContext dbctx = new CsbehereDbContext())
                        {
                            personkey pk = personkey.FindPersonKey(dbctx, dbctx.personkeys.Include(k => k.person.persongroup), keytechid, chipid);
                            if (pk == null) LastPerson.Text = "Není vybrána aktivita, neznámý čip";
                            else if (pk.person == null) LastPerson.Text = "Není vybrána aktivita, čip není přiřazen";
                            else LastPerson.Text = $"{GetPersonText(pk.person)}: Není vybrána aktivita";
                        }
                        break;
                    case 1:
                        ProcessButton(checkedbuttons.Single());
                        break;
                    default:

                        using (CsbehereDbContext dbctx = new CsbehereDbContext())
                        {
                            personkey pk = personkey.FindPersonKey(dbctx, dbctx.personkeys.Include(k => k.person.persongroup), keytechid, chipid);
                            if (pk == null) LastPerson.Text = "Je vybráno více aktivit, neznámý čip!";
                            else if (pk.person == null) LastPerson.Text = "Je vybráno více aktivit, čip není přiřazen!";
                            else LastPerson.Text = $"{GetPersonText(pk.person)}: Je vybráno více aktivit";
                        }
                        break;
                }
            }
            try
            {

                switch (state.CurrentState)
                {
                    case AppState.Normal:
                    case AppState.TemporaryText:
                        ProcessButtons(allbuttons.Keys.Where(a => a.IsChecked == true).ToList());
                        // ButtonProcessed runs only if processing did not throw. On an exception
                        // the catch moves the state to temporary text instead.
                        state.ButtonProcessed();
                        break;
                    case AppState.Button:
                        ProcessButton(state.button);
                        state.ButtonProcessed();
                        break;
                    case AppState.NextWindow:
                        ProcessButtons(state.nextwindow.allbuttons.Keys.Where(a => a.IsChecked == true).ToList());
                        state.ButtonProcessed();
                        break;
                    case AppState.NextWindowButton:
                        ProcessButton(state.button);
                        state.ButtonProcessed();
                        break;
                    case AppState.EnterAdmWindow:
                        using (CsbehereDbContext dbctx = new CsbehereDbContext())
                        {
                            // The personkey query loads the person's roles eagerly, so the admin
                            // check below can read them after the lookup.
                            personkey pk = personkey.FindPersonKey(dbctx, dbctx.personkeys.Include(k => k.person.person_allroles.Select(par => par.role)), keytechid, chipid);
                            // The null-conditional covers both an unknown chip and a chip assigned
                            // to nobody with the same message.
                            if (pk?.person == null) { LastPerson.Text = "Osoba s tímto čipem není registrována"; state.FailEnterAdmin(); }
                            else if (pk.person.person_allroles.Any(par => par.role.terminaladministration)) state.DoEnterAdmin();
                            else { LastPerson.Text = "Osoba není oprávněna spravovat terminál"; state.FailEnterAdmin(); }
                        }
                        break;

                    default:
                        throw new Exception($"Unknown CurrentState {state.CurrentState}");
                    case AppState.Initializing:
                    case AppState.AdminWindow:
                        //not accepting chip
                        break;
                }
            }
            catch (Exception ex)
            {
                switch (state.CurrentState)
                {
                    case AppState.Normal:
                    case AppState.Button:
                    case AppState.NextWindow:
                    case AppState.NextWindowButton:
                    case AppState.EnterAdmWindow:
                    case AppState.TemporaryText:
                    case AppState.AdminWindow:
                        // The exception message is shown for the 3 s temporary-text period and
                        // logged. During Initializing the exception is dropped, because LastPerson
                        // there shows the connection status.
                        LastPerson.Text = ex.Message;
                        ExceptionLogging.LogHandledException(ex, true);
                        state.SetTemporaryText();
                        break;
                    default:
                        throw new Exception($"Unknown CurrentState {state.CurrentState}");
                    case AppState.Initializing:
                        break;
                }
            }
            return false;


        }

        /// <summary>
        /// Reader errors follow the same rule as chip exceptions: they are shown as temporary text
        /// in every known state except Initializing.
        /// </summary>
        private void Chipreader_ErrorOccured(string obj)
        {
            switch (state.CurrentState)
            {
                case AppState.Normal:
                case AppState.Button:
                case AppState.NextWindow:
                case AppState.NextWindowButton:
                case AppState.EnterAdmWindow:
                case AppState.TemporaryText:
                case AppState.AdminWindow:
                    LastPerson.Text = obj;
                    state.SetTemporaryText();
                    break;
                default:
                    throw new Exception($"Unknown CurrentState {state.CurrentState}");
                case AppState.Initializing:
                    break;
            }
        }

        private void DalsiMoznostiButton_Click(object sender, RoutedEventArgs e)
        {
            // NextWindow gets the loaded terminal, which is why its button stays disabled until
            // initialization succeeds.
            NextWindow nextWindow = new NextWindow(terminal)
            {
                MaxHeight = PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice.M11 * LastPersonBorder.PointToScreen(new Point(0, 0)).Y,//should not be necessary, bug in wpf?
                Owner = this
            };
            // The state must hold the window before ShowDialog blocks, so the timer can size its
            // buttons and close it on timeout during the modal loop.
            state.SetNextWindow(nextWindow);
            // ShowDialog returns true only if the dialog set a true result. A timeout or any other
            // close leads to the cancel finalization.
            if (nextWindow.ShowDialog() == true) state.FinalizeConfirmedNextWindow();
            else state.FinalizeCancelledNextWindow();
        }

        private void AdminButton_Click(object sender, RoutedEventArgs e)
        {
            EnterAdmWindow eaw = new EnterAdmWindow
            {
                MaxHeight =PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice.M11 * LastPersonBorder.PointToScreen(new Point(0, 0)).Y,//should not be necessary, bug in wpf?
                Owner = this
            };
            state.SetEnterAdmWindow(eaw);

            // A true result alone does not grant access. The outcome of the chip or PIN check,
            // recorded through DoEnterAdmin or FailEnterAdmin, decides whether the admin window
            // opens.
            if (eaw.ShowDialog() == true)
            {
                if (state.enteradminsucceeded == true)
                {
                    AdminWindow aw = new AdminWindow
                    {
                        MaxHeight =PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice.M11 * LastPersonBorder.PointToScreen(new Point(0, 0)).Y,//should not be necessary, bug in wpf?
                        Owner = this
                    };
                    state.SetAdminWindow(aw);
                    // During this modal dialog the state is AdminWindow, so chip reads are ignored
                    // and the timer sets no timeout.
                    aw.ShowDialog();
                    state.FinalizeAdmWindow();
                }
                else state.FinalizeFailedEnterAdmWindow();
            }
            else state.FinalizeCancelledEnterAdmWindow();
        }
        /// <summary>
        /// Restarts the CurrentRunTime that the timer compares against the wait times. Calling it
        /// during a 5 s wait starts the full 5 s again.
        /// </summary>
        public void ResetWaitCounter()
        {
            state.ResetCurrentStateCounter();
        }
        internal void ProcessPin(string tippedpin)
        {
            // The entered PIN must equal the stored one exactly. A mismatch shows the error text
            // and reports a failed entry.
            if (terminal.administrationpin == tippedpin) state.DoEnterAdmin();
            else { LastPerson.Text = "Chybný PIN"; state.FailEnterAdmin(); }
        }
    }

}
