/*
 * Restores the selected service's database from the backup passed as the command parameter,
 * holding a database lock during the restore. It then refreshes the service list and reports
 * success, or the full exception, in a message box.
 */
using csbehereupd;
using AlteRio;
using System;
using System.Windows;
using System.Windows.Input;

namespace DbRestorer
{
    /// <summary>
    /// Spustí obnovu databáze
    /// </summary>
    public class RestoreCmd : ICommand
    {
        ServiceListVM<CsBeHereServiceInfo> _services;

        /// <summary>
        /// Ties re-evaluation to the global WPF requery event; because CanExecute always returns
        /// true, this has no visible effect.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public RestoreCmd(ServiceListVM<CsBeHereServiceInfo> services)
        {
            _services = services;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            var backup = parameter as DbBackupInfo;
            if (backup == null)
                throw new ApplicationException("Unexpected command parameter");

            // The previous cursor is saved so that both the success and failure paths restore it
            // before the modal message box appears.
            var cursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                string csrestore = ConnectionStringUtils.TransformConnectionString(_services.SelectedService.ProviderConnectionString);

                // Lock database so no-one can access it
                using (var l = new DBLock(csrestore, 1))
                {
                    DBUpdater.RestoreDB(csrestore, backup.FullPath, 1, null);
                    // Rescans the services so the list reflects the restored database.
                    _services.FindServices();
                    Mouse.OverrideCursor = cursor;
                    MessageBox.Show("Databáze úspěšně obnovena");
                }
            }
            catch (Exception e)
            {
                Mouse.OverrideCursor = cursor;
                MessageBox.Show("Obnova databáze selhala: " + e.ToString());
            }
        }
    }
}
