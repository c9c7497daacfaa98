/*
 * Lets the user pick one web application from the local IIS configuration. The constructor lists
 * every application of every site into Applications, and the window binds to itself through
 * DataContext. SearchPattern narrows the default collection view over that list. The OK button and
 * a double-click on a list item both close with DialogResult true, and the cancel button closes
 * with false; callers then read SelectedApp and SelectedPath, which hold whatever the binding last
 * set. If reading the server configuration fails, a warning shows the message and the dialog keeps
 * any entries added before the failure.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Data;

namespace AlteRio
{
    public partial class AppPickerDialog : Window
    {
        /// <summary>
        /// Default view over Applications; assigning its Filter changes which rows the list shows.
        /// </summary>
        private ICollectionView filter;
        public ObservableCollection<AppInfo> Applications { get; private set; }
        public AppInfo SelectedApp { get; set; }
        public string SelectedPath => SelectedApp?.VirtualPath;
        public class AppInfo
        {
            public string Site { get; set; }
            public string Pool { get; set; }
            public string VirtualPath { get; set; }
            public string PhysicalPath { get; set; }
        }
        public string SearchPattern
        {
            set
            {
                // Each new pattern replaces the previous predicate. Matching is a case-insensitive
                // substring test on physical path, virtual path, pool and site, so "pool" matches
                // a pool named "DefaultAppPool".
                filter.Filter = o => {
                    var filterPattern = value.ToLowerInvariant();
                    var item = o as AppInfo;
                    if (item.PhysicalPath.ToLowerInvariant().Contains(filterPattern)) return true;
                    if (item.VirtualPath.ToLowerInvariant().Contains(filterPattern)) return true;
                    if (item.Pool.ToLowerInvariant().Contains(filterPattern)) return true;
                    if (item.Site.ToLowerInvariant().Contains(filterPattern)) return true;
                    return false;
                };
            }
        }
        public AppPickerDialog()
        {
            InitializeComponent();
            this.Applications = new ObservableCollection<AppInfo>();
            // Must come after the collection is created, because the view wraps that exact
            // instance.
            this.filter = CollectionViewSource.GetDefaultView(this.Applications);
            this.DataContext = this;
            try
            {
                using (var man = new Microsoft.Web.Administration.ServerManager())
                {
                    foreach (var s in man.Sites)
                        foreach (var aa in s.Applications)
                            this.Applications.Add(new AppInfo { VirtualPath = aa.Path, PhysicalPath = aa.VirtualDirectories["/"].PhysicalPath, Pool = aa.ApplicationPoolName, Site = s.Name });
                }
            } catch (System.Exception ex)
            { MessageBox.Show(ex.Message, this.Title, MessageBoxButton.OK, MessageBoxImage.Warning); }
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void ListViewItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DialogResult = true;
            Close();
        }
    }
}
