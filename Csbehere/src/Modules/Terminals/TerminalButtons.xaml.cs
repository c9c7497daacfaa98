/*
 * Edits the buttons of one terminal that belong to one place. A CollectionViewSource over the
 * terminal's terminal_buttons filters them by ButtonPlace and sorts them by ordernr. Setting
 * Terminal swaps the source, and changing ButtonPlace re-runs the filter. Grid handlers give new
 * rows defaults, swap order numbers for up and down moves, and stop a delete once authentications
 * reference a button. Two dialogs edit each button's ordered activity and previous-activity lists
 * from AllActivities. The new-row handler reads Terminal, so Terminal must be set before rows are
 * added.
 */
using JalnoTro;
using Csbehere.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace Csbehere.Modules.Terminals
{
    public partial class TerminalButtons : UserControl
    {
        /// <summary>
        /// The filter lambda reads ButtonPlace each time it runs, so only items of the current
        /// place pass; the view exists before InitializeComponent, so Buttons is never null once
        /// the XAML is loaded.
        /// </summary>
        public TerminalButtons()
        {
            Buttons = new CollectionViewSource();
            Buttons.Filter += (s, e) =>
            {
                e.Accepted = ((terminal_buttons)e.Item).place == this.ButtonPlace;
            };
            // This sort is not live: changing an item's ordernr doesn't move it until the view is
            // refreshed, which is why the up and down handlers call Refresh.
            Buttons.SortDescriptions.Add(new System.ComponentModel.SortDescription() { PropertyName = nameof(terminal_buttons.ordernr) });
            InitializeComponent();
        }

        public static readonly DependencyProperty TerminalProperty = DependencyProperty.Register(nameof(Terminal), typeof(terminal), typeof(TerminalButtons), new FrameworkPropertyMetadata(TerminalChanged));
        public terminal Terminal
        {
            get { return (terminal)GetValue(TerminalProperty); }
            set { SetValue(TerminalProperty, value); }
        }
        /// <summary>
        /// Points the view at the new terminal's button collection, keeping the filter and sort, so
        /// the grid shows that terminal's buttons for the current place.
        /// </summary>
        static void TerminalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var userControl = (TerminalButtons)d;
            userControl.Buttons.Source = userControl.Terminal.terminal_buttons;
        }

        public static readonly DependencyProperty ButtonPlaceProperty = DependencyProperty.Register(nameof(ButtonPlace), typeof(TerminalButtonPlace), typeof(TerminalButtons), new FrameworkPropertyMetadata(ButtonPlaceChanged));
        public TerminalButtonPlace ButtonPlace
        {
            get { return (TerminalButtonPlace)GetValue(ButtonPlaceProperty); }
            set { SetValue(ButtonPlaceProperty, value); }
        }
        /// <summary>
        /// View only exists once Source is set, and while the place is Unspecified the view keeps
        /// its last filtering.
        /// </summary>
        static void ButtonPlaceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var userControl = (TerminalButtons)d;
            if (userControl.Buttons.Source != null && userControl.ButtonPlace != TerminalButtonPlace.Unspecified)
            {
                userControl.Buttons.View.Refresh();
            }
        }

        /// <summary>
        /// Sets defaults for a row the user adds in the grid: the current place, the next order
        /// number there, a blue background with white text stored as ARGB integers, and the
        /// Activity type.
        /// </summary>
        private void DataGrid_InitializingNewItem(object sender, InitializingNewItemEventArgs e)
        {
            terminal_buttons tb = (terminal_buttons)e.NewItem;
            tb.place = ButtonPlace;
            // New button goes after the last one in this place, e.g. orders 1,2,5 give 6. The
            // first button of a place gets 1, and the short cast wraps past 32767.
            tb.ordernr = (short)(Terminal.terminal_buttons.Where(t => t.place == this.ButtonPlace).Select(t => t.ordernr).DefaultIfEmpty().Max() + 1);
            tb.backgroundcolor = System.Drawing.Color.Blue.ToArgb();
            tb.fontcolor = System.Drawing.Color.White.ToArgb();
            tb.buttontype = ButtonType.Activity;
        }

        /// <summary>
        /// Filtered and sorted view over the current terminal's buttons; the up and down handlers
        /// use its current position to find neighbours within the place.
        /// </summary>
        public CollectionViewSource Buttons { get; }

        public static readonly DependencyProperty AreasToSelectProperty = DependencyProperty.Register(nameof(AreasToSelect), typeof(IEnumerable<area>), typeof(TerminalButtons));
        public IEnumerable<area> AreasToSelect
        {
            get { return (IEnumerable<area>)GetValue(AreasToSelectProperty); }
            set { SetValue(AreasToSelectProperty, value); }
        }

        /// <summary>
        /// Pool of activities offered by both edit dialogs.
        /// </summary>
        public static readonly DependencyProperty AllActivitiesProperty = DependencyProperty.Register(nameof(AllActivities), typeof(IEnumerable<activity>), typeof(TerminalButtons));
        public IEnumerable<activity> AllActivities
        {
            get { return (IEnumerable<activity>)GetValue(AllActivitiesProperty); }
            set { SetValue(AllActivitiesProperty, value); }
        }

        /// <summary>
        /// Lets the user pick and order the button's activities, then writes the result back and
        /// reuses existing link rows. With links ordered 1,2,3 and five chosen activities, the
        /// three links get the first three activities and two new links get order 4 and 5. With two
        /// chosen, one link is removed and the other two are reassigned.
        /// </summary>
        private void EditActivities_Click(object sender, RoutedEventArgs e)
        {
            terminal_buttons tb = (terminal_buttons)((Button)sender).DataContext;
            // The dialog is handed this collection, in ordernr order, and it is read back
            // afterwards as the new ordered selection.
            var selectedActivities = new ObservableCollection<JalnoTro.activity>(tb.terminalbuttonactivities.OrderBy(tba => tba.ordernr).Select(tba => tba.activity));
            var determineActivities = new SelectAndOrderActivities();
            if (determineActivities.Execute(AllActivities, selectedActivities))
            {
                // Drops surplus links from the end of the collection until the counts match, so
                // the loop below never indexes past the selection.
                while (tb.terminalbuttonactivities.Count > selectedActivities.Count)
                {
                    tb.terminalbuttonactivities.Remove(tb.terminalbuttonactivities.Last());
                }
                int i = 0;
                short ordernr = 0;
                // ToList fixes the order before activities are reassigned; ordernr ends as the
                // highest remaining number, or 0 when no links remain.
                foreach (var tba in tb.terminalbuttonactivities.OrderBy(tba => tba.ordernr).ToList())
                {
                    tba.activity = selectedActivities[i];
                    ordernr = tba.ordernr;
                    i++;
                }
                // Appends links for the rest of the selection, numbering on from that last order
                // number.
                while (i < selectedActivities.Count)
                {
                    tb.terminalbuttonactivities.Add(new terminalbuttonactivity() { activity = selectedActivities[i], ordernr = ++ordernr });
                    i++;
                }
                // Signals that the collection changed, so bindings built on it refresh.
                tb.RaisePropertyChanged(nameof(tb.terminalbuttonactivities));
            }
        }

        /// <summary>
        /// Runs before the grid executes a command. For Delete it marks the command handled, which
        /// cancels the delete, if any selected button appears in a stored authentication. Other
        /// commands pass through.
        /// </summary>
        private void DataGrid_PreviewCommandHandler(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Command == DataGrid.DeleteCommand)
            {
                DataGrid dataGrid = (DataGrid)e.Source;
                using (CsbehereDbContext dbctx = new CsbehereDbContext())
                {
                    // This runs one database query per selected button and stops at the first
                    // match.
                    if (dataGrid.SelectedItems.Cast<terminal_buttons>().Any(tb => dbctx.authentications.Any(a => a.terminalbuttonid == tb.terminalbuttonid)))
                    {
                        MessageBox.Show("Tlačítko bylo použito k průchodům a nelze jej tedy smazat!");
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Swaps the order number of the clicked button, carried in the Tag, with its neighbour
        /// above in the filtered, sorted view, so a move stays within the current place.
        /// </summary>
        private void ButtonUp_Click(object sender, RoutedEventArgs e)
        {
            terminal_buttons current = (terminal_buttons)((Button)sender).Tag;
            Buttons.View.MoveCurrentTo(current);
            // Before the first item the position becomes -1 and CurrentItem is null, so the top
            // button doesn't move.
            Buttons.View.MoveCurrentToPrevious();
            terminal_buttons prev = (terminal_buttons)Buttons.View.CurrentItem;
            if (prev != null)
            {
                // close any opened cell editing
                DGButtons.CommitEdit();
                // The first call ends the cell edit and the second the row edit, so pending values
                // are committed before the order numbers change.
                DGButtons.CommitEdit();
                // swap the order numbers
                short tmp = current.ordernr;
                current.ordernr = prev.ordernr;
                // After the swap, Refresh re-sorts the view, since changing ordernr alone doesn't
                // reorder it.
                prev.ordernr = tmp;
                // refresh the control
                Buttons.View.Refresh();
            }
        }

        /// <summary>
        /// Mirror of ButtonUp_Click toward the neighbour below; past the last item CurrentItem is
        /// null and nothing changes.
        /// </summary>
        private void ButtonDown_Click(object sender, RoutedEventArgs e)
        {
            terminal_buttons current = (terminal_buttons)((Button)sender).Tag;
            Buttons.View.MoveCurrentTo(current);
            Buttons.View.MoveCurrentToNext();
            terminal_buttons next = (terminal_buttons)Buttons.View.CurrentItem;
            if (next != null)
            {
                // close any opened cell editing
                DGButtons.CommitEdit();
                DGButtons.CommitEdit();
                // swap the order numbers
                short tmp = current.ordernr;
                current.ordernr = next.ordernr;
                next.ordernr = tmp;
                // refresh the control
                Buttons.View.Refresh();
            }
        }

        /// <summary>
        /// Same steps as EditActivities_Click, applied to the button's previous-activities list and
        /// its terminalbuttonprevactivity links.
        /// </summary>
        private void EditPrevActivities_Click(object sender, RoutedEventArgs e)
        {
            terminal_buttons tb = (terminal_buttons)((Button)sender).DataContext;
            var selectedActivities = new ObservableCollection<JalnoTro.activity>(tb.terminalbuttonprevactivities.OrderBy(tba => tba.ordernr).Select(tba => tba.activity));
            var determineActivities = new SelectAndOrderActivities();
            if (determineActivities.Execute(AllActivities, selectedActivities))
            {
                while (tb.terminalbuttonprevactivities.Count > selectedActivities.Count)
                {
                    tb.terminalbuttonprevactivities.Remove(tb.terminalbuttonprevactivities.Last());
                }
                int i = 0;
                short ordernr = 0;
                foreach (var tba in tb.terminalbuttonprevactivities.OrderBy(tba => tba.ordernr).ToList())
                {
                    tba.activity = selectedActivities[i];
                    ordernr = tba.ordernr;
                    i++;
                }
                while (i < selectedActivities.Count)
                {
                    tb.terminalbuttonprevactivities.Add(new terminalbuttonprevactivity() { activity = selectedActivities[i], ordernr = ++ordernr });
                    i++;
                }
                tb.RaisePropertyChanged(nameof(tb.terminalbuttonprevactivities));
            }
        }
    }
}
