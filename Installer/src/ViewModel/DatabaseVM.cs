/*
 * Collects the database settings for the installer and keeps a shared SqlConnectionStringBuilder
 * in step with the chosen database name and SQL instance. SQL instances are searched on a worker
 * thread at construction, and the results are copied back on the constructing thread's dispatcher.
 * Backup files are scanned only when the list is first read. Validate reports each problem found,
 * and the IDbInfo members let other view models read the connection string, server name and
 * database name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using Lantavex.Base;
using Installer.Properties;
using Library;

namespace Installer.ViewModel {
	class DatabaseVM : VMBase, IDbInfo {
		private string _databaseName;
		private string _selectedIntance;
		private bool _scheduleBackups;
		private BackupInfo _initDataSource;

		private ObservableCollection<BackupInfo> _dicoveredBackups;
		private ObservableCollection<string> _discoveredInstances;

		/// <summary>
		/// DatabaseName is set first, and its setter also writes the Initial Catalog into the
		/// builder. The captured dispatcher belongs to the constructing thread, so the continuation
		/// swaps DicoveredInstances there, replacing the "searching..." placeholder.
		/// </summary>
		public DatabaseVM() {
			DatabaseName = "csbehere";

			_discoveredInstances = new ObservableCollection<string>(new[] { "searching..." });
			var dispatcher = Dispatcher.CurrentDispatcher;
			Task.Factory.StartNew(FindInstances)
				.ContinueWith(task => dispatcher.Invoke(() => {
					// On failure the list holds one message entry instead of instance names, and
					// SelectedIntance is left as it is.
					if (task.IsFaulted) {
						DicoveredInstances = new ObservableCollection<string>(new[] { $"search failed: {task.Exception.GetBaseException().Message}" });
						return;
					}
					DicoveredInstances = new ObservableCollection<string>(task.Result);
					// An instance is picked automatically only if none is chosen yet and exactly
					// one was found: one result is selected, while two or more leave the choice to
					// the user.
					if (string.IsNullOrEmpty(SelectedIntance) && DicoveredInstances.Count == 1)
						SelectedIntance = DicoveredInstances.First();
				}));
		}


		public string DatabaseName {
			get => _databaseName;
			set {
				SetProperty(ref _databaseName, value);

				// The builder is updated even when SetProperty finds no change, and its change
				// notification lets bindings that show the connection string refresh.
				ConnectionStringBuilder["Initial Catalog"] = DatabaseName;
				RaisePropertyChanged(nameof(ConnectionStringBuilder));
			}
		}

		/// <summary>
		/// With integrated security, connections use the Windows account running the installer.
		/// </summary>
		public SqlConnectionStringBuilder ConnectionStringBuilder { get; } = new SqlConnectionStringBuilder { IntegratedSecurity = true };

		public string SelectedIntance {
			get => _selectedIntance;
			set {
				SetProperty(ref _selectedIntance, value);

				ConnectionStringBuilder["Data Source"] = SelectedIntance;
				RaisePropertyChanged(nameof(ConnectionStringBuilder));
			}
		}

		private string _backupsFolder = "";

		public string BackupsFolder {
			get => _backupsFolder;
			set => SetProperty(ref _backupsFolder, value);
		}

		public bool ScheduleBackups {
			get => _scheduleBackups;
			set => SetProperty(ref _scheduleBackups, value);
		}

		public BackupInfo InitBackup {
			get => _initDataSource;
			set => SetProperty(ref _initDataSource, value);
		}

		public ObservableCollection<BackupInfo> DicoveredBackups {
			get {
				// The first read scans the folder and, through FindBackups, also sets InitBackup.
				if (_dicoveredBackups == null) FindBackups();
				return _dicoveredBackups;
			}
		}

		public ObservableCollection<string> DicoveredInstances {
			get => _discoveredInstances;
			private set => SetProperty(ref _discoveredInstances, value);
		}



		public class BackupInfo {
			public string BackupCaption { get; set; }
			public string BackupFile { get; set; }
		}

		/// <summary>
		/// Messages are produced lazily, and an empty sequence means the settings are valid. Each
		/// enumeration can open a SQL connection.
		/// </summary>
		public IEnumerable<string> Validate() {
			if (string.IsNullOrWhiteSpace(DatabaseName))
				yield return "Field DatabaseName is required";
			if (string.IsNullOrWhiteSpace(SelectedIntance))
				yield return "Field SelectedIntance is required";

			if (ScheduleBackups) {
				if (string.IsNullOrWhiteSpace(BackupsFolder))
					yield return "Field BackupsFolder is required";
				else if (!Directory.Exists(BackupsFolder)) {
					yield return $"Backup folder {BackupsFolder} not found";
				}
			}

			if (InitBackup == null) {
				yield return "Field InitBackup is required";
			} else if (InitBackup.BackupFile == null) {
				bool testResult;
				try {
					using (var conn = new SqlConnection(ConnectionStringBuilder.ConnectionString)) {
						conn.Open();
						testResult = true;
					}
				}
				catch (Exception) {
					testResult = false;
				}
				if (!testResult)
					yield return $"Cannot find db {DatabaseName} on {SelectedIntance}";
			} else if (!File.Exists(InitBackup.BackupFile))
				yield return $"Initial Db backup {InitBackup.BackupFile} not found";
		}

		private void FindBackups() {
			_dicoveredBackups = new ObservableCollection<BackupInfo>();

			var backupsDir = Properties.Resources.DBBackupsFolder;
			// The HashSet removes duplicate paths, and files are then listed newest first by last
			// write time.
			var backupset = new HashSet<string>();
			if (Directory.Exists(backupsDir))
				foreach (var file in Directory.GetFiles(backupsDir, "*.bak"))
					backupset.Add(file);
			foreach (var backup in backupset.OrderByDescending(b => File.GetLastWriteTime(b)))
				_dicoveredBackups.Add(new BackupInfo { BackupCaption = backup, BackupFile = backup });
			// This entry with a null BackupFile is always added last, so FirstOrDefault picks the
			// newest backup, or this entry when no .bak file exists.
			_dicoveredBackups.Add(new BackupInfo { BackupCaption = "<bez vzoru, DB byla vytvořena ručně>", BackupFile = null });

			InitBackup = _dicoveredBackups.FirstOrDefault();
		}

		/// <summary>
		/// Runs on a worker thread; local named instances and discovered servers are merged, and
		/// the HashSet drops exact duplicates.
		/// </summary>
		private IEnumerable<string> FindInstances() {
			var localInstances = CSSqlServer.LocalNamedInstances();
			var serversSmo = CSSqlServer.ServersSmo();
			return new HashSet<string>(localInstances.Concat(serversSmo));
		}

		public string GetInstanceName() {
			using (var conn = new SqlConnection(ConnectionStringBuilder.ConnectionString)) {
				conn.Open();
				using (var cmd = new SqlCommand("select @@servername", conn)) {
					return cmd.ExecuteScalar() as string;
				}
			}
		}

		public string GetDbName() => DatabaseName;
	}
}
