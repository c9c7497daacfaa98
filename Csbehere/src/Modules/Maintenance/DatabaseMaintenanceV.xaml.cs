/*
 * Drives the database maintenance screen. The view model lists SQL Server backups of the current
 * database, creates a backup through a dialog and asks the server to restore a chosen backup.
 * Listing runs on a background task that reads msdb backup history and each file's headers, then
 * swaps in a fresh collection and carries over the default view's sort. Backup and refresh each
 * keep a busy flag read by their can-execute checks, and requery is invalidated when a flag
 * changes. Restore needs full access and is blocked once the process-wide App flag is set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Lantavex.Base;
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;
using JalnoTro;
using Csbehere.Dialogs.ExceptionViewer;
using System.Windows.Media.Animation;
using MilaLio;
using Csbehere.Main;

namespace Csbehere.Modules.Maintenance
{
    [ModuleInfo("DatabaseMaintenance", TreePositions.System.Podrizene.Maintenance, AccessLevelNames.Medium)]
    public partial class DatabaseMaintenanceV : UserControl
    {
        public DatabaseMaintenanceV()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// View model for the maintenance tab: it supplies the tab title and context buttons, and it
    /// receives the user's access levels through AccessLevels.
    /// </summary>
    class DatabaseMaintenanceVM : Lantavex.Base.VMBase, IHasContextButtons, IModuleWithAccessControl
    {
        /// <summary>
        /// Restricted access ("Omezený přístup") lists and backs up the database; only full access restores it.
        /// </summary>
        public IEnumerable<short> AccessLevels { set { fullAccess = value.Contains(AccessLevelNames.Full); } }
        /// <summary>
        /// Written only by the AccessLevels setter, so it stays false until that runs and restore
        /// is disabled until then.
        /// </summary>
        bool fullAccess;

        bool _backUpExecuting = false;
        /// <summary>
        /// Blocks a second backup; the requery invalidation makes BackupDbCommand's can-execute
        /// read the new value at once, so its button disables and re-enables without waiting for
        /// other input.
        /// </summary>
        public bool BackUpExecuting
        {
            get { return _backUpExecuting; }
            set {
                if (SetProperty(ref _backUpExecuting, value))
                    CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>
        /// True only while the backup call itself runs, not while the dialog is open or the list
        /// reloads.
        /// </summary>
        bool _backupInProgress;

        public bool IsBackupInProgress
        {
            get { return _backupInProgress; }
            set { SetProperty(ref _backupInProgress, value); }
        }

        /// <summary>
        /// Last value passed to the backup progress callback; reset to 0 before each run.
        /// </summary>
        int _backupProgress = 0;
        public int BackupProgress
        {
            get { return _backupProgress; }
            set { SetProperty(ref _backupProgress, value); }
        }

        RelayCommand<object> _backupDbCommand;
        /// <summary>
        /// Opens the dialog, runs the backup on a worker thread, reloads the list and reports
        /// success. The guard above backs up the can-execute check in case the command is invoked
        /// directly.
        /// </summary>
        public RelayCommand<object> BackupDbCommand => _backupDbCommand ?? (_backupDbCommand = new RelayCommand<object>(async o => {
            if (BackUpExecuting)
                throw new InvalidOperationException("Backup already in progress");
            BackUpExecuting = true;
            try { 
                var dlg = new BackupDbDialog { Owner = MainWindow.Instance };
                if (dlg.ShowDialog() == true)
                {
                    try
                    {

                        BackupProgress = 0;
                        IsBackupInProgress = true;

                        // The inner finally clears the progress flag even when the backup throws,
                        // before the catch below reports the error.
                        try
                        {
                            // The connection string and the dialog's choices are passed by value;
                            // progress is reported through the lambda, which writes
                            // BackupProgress.
                            await Task.Run(() => DBUtils.BackupDBInteractive(CsbehereDbContext.SqlConnectionString, dlg.FileName, dlg.Description, dlg.Overwrite, i => BackupProgress = i));

                        }
                        finally
                        {
                            IsBackupInProgress = false;
                        }
                    } catch(Exception ex)
                    {
                    // A failed backup returns here, so the reload and the success message are
                    // skipped; the outer finally still clears BackUpExecuting.
                    ExceptionViewerPrompt.PromptUser(ex, ex.Message, "Záloha databáze selhala", ExceptionPropagation.Log);
                        return;
                    }

                    try
                    {
                        // A reload failure is shown, but the success message still follows,
                        // because the backup itself had already finished.
                        await LoadDbBackups();
                    }
                    catch (Exception ex)
                    {
                        ExceptionViewerPrompt.PromptUser(ex, ex.Message, "Načtení záloh databáze selhalo", ExceptionPropagation.Log);
                    }
                    MessageBox.Show("Záloha databáze úspěšně dokončena", "Zálohování dokončeno");
                }
            } finally
            {
                BackUpExecuting = false;
            }
        }, o => !BackUpExecuting));

        RelayCommand<DbBackupInfo> _restoreCommand;
        /// <summary>
        /// Can-execute needs full access and rejects entries whose header read failed; a null
        /// parameter passes, because null?.IsFaulted is not true.
        /// </summary>
        public RelayCommand<DbBackupInfo> RestoreDbCommand => _restoreCommand ?? (_restoreCommand = new RelayCommand<DbBackupInfo>(b =>
        {

            // App.RestartAfterBadDBState stays set after a restore request succeeds, so later
            // clicks stop here.
            if (App.RestartAfterBadDBState)
            {
                MessageBox.Show("Proces obnovy databáze byl již aktivován, aplikace by se měla brzy sama ukončit.");
                return;
            }

            if (MessageBox.Show("Vítej Obi - Wane...\r\n\r\nPozor: Je třeba vyčkat na dokončení procesu obnoveny databáze.\r\nPokud se nelze přihlásit z důvodu nespuštěné služby, je třeba přihlášení po malé chvíli zopakovat.", "Obnova databáze", MessageBoxButton.OKCancel) != MessageBoxResult.OK)
                return;

            // Set before the server call so that any further click meets the guard above; it is
            // cleared only when InvokeNoThrow reports failure.
            App.RestartAfterBadDBState = true;

            if (!ServerAccess.InvokeNoThrow(cbha => cbha.RestoreDB(b.FullPath, b.Position.Value)))
                App.RestartAfterBadDBState = false;
        }, b => fullAccess && b?.IsFaulted != true));

        ObservableCollection<BackupInfoVM> _dbBackups;
        public ObservableCollection<BackupInfoVM> Backups
        {
            get { return _dbBackups; }
            set { SetProperty(ref _dbBackups, value); }
        }
        
        bool loadingBackups;

        public bool LoadingBackups { get => loadingBackups; private set => SetProperty(ref loadingBackups, value); }

        /// <summary>
        /// Refresh is async void, so the constructor returns before the list has loaded and Backups
        /// stays null until then.
        /// </summary>
        public DatabaseMaintenanceVM()
        {
            Refresh();
        }

        bool _isRefreshing = false;
        private async void Refresh()
        {
            // Read by the F5 button's can-execute; the finally resets it and invalidates requery
            // even when loading fails.
            _isRefreshing = true;
            try
            {
                await LoadDbBackups();
            }
            catch (Exception ex)
            {
                ExceptionViewerPrompt.PromptUser(ex, ex.Message, "Načtení záloh databáze selhalo", ExceptionPropagation.Log);
            }
            finally
            {
                _isRefreshing = false;
                CommandManager.InvalidateRequerySuggested();
            }
        }

        private async Task LoadDbBackups()
        {
            LoadingBackups = true;
            ObservableCollection<BackupInfoVM> newItemsSource;
            try
            {
                // The database work runs off the UI thread, and each result is wrapped in a
                // BackupInfoVM back on the caller's context.
                newItemsSource = new ObservableCollection<BackupInfoVM>((await Task.Run(() => {
                    using (var ctx = new CsbehereDbContext())
                    {
                        // msdb backup history gives each device file used by any backup set of the
                        // current database, found through DB_NAME().
                        var backupFiles = ctx.Database.SqlQuery<string>("select physical_device_name from msdb.dbo.backupmediafamily m where exists(select * from msdb.dbo.backupset s where s.media_set_id = m.media_set_id and s.database_name = DB_NAME())").ToArray();
                        var res = new List<DbBackupInfo>();

                        foreach (var file in backupFiles)
                        {
                            IEnumerable<DbBackupInfo> backups;
                            try
                            {
                                // One file can hold several backup sets, so the header rows are
                                // filtered to those whose database name matches the connection's
                                // database, and each is tagged with the file path.
                                backups = ctx.Database
                                    .SqlQuery<DbBackupInfo>("RESTORE HEADERONLY FROM DISK = @p0 WITH NOUNLOAD", file)
                                    .Where(bi => bi.DatabaseName == ctx.Database.Connection.Database)
                                    .Select(bi =>
                                    {
                                        bi.FullPath = file;
                                        return bi;
                                    })
                                    .ToList();
                            }
                            catch(Exception ex)
                            {
                                // An unreadable file becomes one faulted entry that carries the
                                // error message as its description, so the rest of the list still
                                // loads.
                                res.Add(new DbBackupInfo { FullPath = file, BackupDescription = ex.Message, IsFaulted = true });
                                continue;
                            }
                            res.AddRange(backups);
                        }
                        return res; 
                    }
                })).Select(bi => new BackupInfoVM { Info = bi }));
            }
            finally
            {
                LoadingBackups = false;
            }
            // On the first load there is no old view whose sort could be copied.
            if (Backups == null)
            {
                Backups = newItemsSource;
                return;
            }
            // The sort is copied before the swap because the new collection gets its own default
            // view without any sort; without this step the user's column sort would reset on every
            // refresh.
            var sorting = CollectionViewSource.GetDefaultView(Backups).SortDescriptions.ToList();

            Backups = newItemsSource;

            var dest = CollectionViewSource.GetDefaultView(Backups).SortDescriptions;
            dest.Clear();
            sorting.ForEach(dest.Add);
        }

        public string TabTitle => "Údržba datababáze";

        ButtonData[] _contextButtons;

        public IEnumerable<ButtonData> ContextButtons => _contextButtons ??
            (_contextButtons = new[] {
                new ButtonData {
                    // The button calls Refresh and is disabled while _isRefreshing is true.
                    Command = new RelayCommand(()=> Refresh(),()=> !_isRefreshing),
                    Label = "Aktualizovat",
                    Drawing = (Drawing)Application.Current.FindResource("DG_Refresh"),
                    Key = Key.F5
                },
            });

        /// <summary>
        /// Row wrapper for the grid; File is the backup's path with folder and extension removed,
        /// e.g. D:\b\db1.bak gives db1.
        /// </summary>
        public class BackupInfoVM
        {
            public string File
            {
                get
                {
                    return System.IO.Path.GetFileNameWithoutExtension(Info.FullPath);
                }
            }
            public DbBackupInfo Info { get; set; }
        }
    }

}
