/*
 * Lets the user pick activities from a full list and arrange them in order in a modal window.
 * Execute hands both lists to the window and raises PropertyChanged so bindings see them, then
 * blocks until the window closes. The button handlers change SelectedActivities directly, so
 * Execute alone edits the caller's collection even on Cancel. EditInPlace avoids that by giving
 * Execute a copy and writing it back only after OK.
 */
using JalnoTro;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;

namespace Csbehere.Dialogs
{
    /// <summary>
    /// Interaction logic for SelectAndOrderActivities.xaml
    /// </summary>
    public partial class SelectAndOrderActivities : Window, INotifyPropertyChanged
    {
        public SelectAndOrderActivities()
        {
            InitializeComponent();
        }

        public IEnumerable<activity> AllActivities { get; private set; } = null;

        public ObservableCollection<activity> SelectedActivities { get; private set; } = null;

        public event PropertyChangedEventHandler PropertyChanged = null;

        /// <summary>
        /// Returns true only when OK_click set DialogResult; closing the window any other way gives
        /// false or null from ShowDialog.
        /// </summary>
        public bool Execute(IEnumerable<activity> allactivities,
            ObservableCollection<activity> selectedactivities)
        {
            AllActivities = allactivities;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AllActivities)));

            SelectedActivities = selectedactivities;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedActivities)));

            return ShowDialog() == true;
        }

        /// <summary>
        /// Edits the chosen activities on a copy and writes them back only on OK, so Cancel leaves them as they were.
        /// </summary>
        public static void EditInPlace(DependencyObject owner, IEnumerable<activity> allactivities, ObservableCollection<activity> chosen)
        {
            var selected = new ObservableCollection<activity>(chosen);
            if (!new SelectAndOrderActivities { Owner = GetWindow(owner) }.Execute(allactivities, selected)) return;
            // Clearing and refilling keeps the caller's collection instance, so anything bound to
            // it sees the new contents and order.
            chosen.Clear();
            foreach (var a in selected) chosen.Add(a);
        }

        private void Add_click(object sender, RoutedEventArgs e)
        {
            // The Contains check keeps each activity in the chosen list at most once.
            if (AllList.SelectedItem is activity a && !SelectedActivities.Contains(a))
                SelectedActivities.Add(a);
        }

        private void Remove_click(object sender, RoutedEventArgs e)
        {
            if (SelectedList.SelectedItem is activity a)
                SelectedActivities.Remove(a);
        }

        /// <summary>
        /// Moves the chosen activity one place up in the order.
        /// </summary>
        private void Up_click(object sender, RoutedEventArgs e)
        {
            int i = SelectedList.SelectedIndex;
            // Index 0 is already first, and -1 means nothing is selected, so both do nothing.
            if (i > 0)
                SelectedActivities.Move(i, i - 1);
        }

        private void OK_click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
