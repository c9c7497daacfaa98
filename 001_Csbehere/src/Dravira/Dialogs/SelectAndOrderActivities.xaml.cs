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

        public bool Execute(IEnumerable<activity> allactivities,
            ObservableCollection<activity> selectedactivities)
        {
            AllActivities = allactivities;
            // Bindings were evaluated in the constructor; without this notice they keep showing
            // null.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AllActivities)));

            // Held by reference, not copied, so edits appear in the caller's collection.
            SelectedActivities = selectedactivities;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedActivities)));

            // Null or false from ShowDialog both mean cancel.
            return ShowDialog() == true;
        }
    }
}
