/*
 * Lists the installed services and, whenever the selected service changes, loads that service's
 * database backups, newest first. RestoreCommand is built over the same service list, and Backups
 * is replaced as a whole list, so a change is announced by hand.
 */
using AlteRio;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using csbehereupd;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace DbRestorer
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, INotifyPropertyChanged
    {
        public RestoreCmd RestoreCommand { get; private set; }
        public ServiceListVM<CsBeHereServiceInfo> Services { get; set; } = new ServiceListVM<CsBeHereServiceInfo>();

        public List<DbBackupInfo> Backups { get; set; } = new List<DbBackupInfo>();

        public MainWindow()
        {
            // Created before InitializeComponent, so the property is already set when the markup
            // is loaded.
            RestoreCommand = new RestoreCmd(Services);
            InitializeComponent();

            // Subscribed before FindServices, so any selection change raised while the services
            // are found already loads the backups.
            Services.PropertyChanged += SelectedService_PropertyChanged;
            Services.FindServices();
        }

        /// <summary>
        /// Najde zálohy databáze pro vybranou službu
        /// </summary>
        private void FindBackups()
        {
            // With nothing selected, Backups keeps its previous contents.
            if (Services.SelectedService != null)
            {
                // The backup list is queried with the transformed form of the provider connection
                // string.
                string cs = ConnectionStringUtils.TransformConnectionString(Services.SelectedService.ProviderConnectionString);
                Backups = csbehereupd.DBUpdater.GetAllBackups(cs).
                    OrderByDescending(b => b.BackupDate).
                    Select(b => new DbBackupInfo(b)).
                    ToList();
                // Needed because the property setter does not notify.
                RaisePropertyChanged("Backups");
            }
        }

        void SelectedService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedService")
            {
                FindBackups();
            }
        }

        private void Find_backup_Click(object sender, RoutedEventArgs e)
        {
            FindBackups();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        private void Reload_Click(object sender, RoutedEventArgs e)
        {
            Services.FindServices();
        }
    }
}
