/*
 * Install drives the whole step through one SMO Server connection. It first settles which database
 * will be used: an existing one is kept, a missing one is restored through Restore, and with no
 * backup it throws. It then runs the schema updater under a DBLock, and grants logins db_owner
 * through EnsureSqlLogin and EnsureDbOwner. The connection is closed in finally, and the static
 * flag is set only after every stage has finished without throwing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;

namespace Installer.Installers
{
    /// <summary>
    /// Database step: restores the initial backup as the new database (an existing database is kept), brings its schema
    /// up to date with the updater's scripts, creates the service's SQL login and the administrators' logins, and stores
    /// the backups folder.
    /// </summary>
    class SQLServerInstaller
    {
        // A new instance is made for every run of the installation, so a finished database step is remembered here.
        static bool _installed;

        readonly IInstallerMain _main;
        readonly string _bakFile, _sqlUser, _sqlPwd, _database, _server, _adminLogin, _adminPwd, _backupsFolder, _adminFullName;

        public SQLServerInstaller(IInstallerMain main, string bakFile, string sqlUser, string sqlPwd, string database, string server,
            string adminLogin, string adminPwd, string backupsFolder, string adminFullName)
        {
            _main = main;
            _bakFile = bakFile;
            _sqlUser = sqlUser;
            _sqlPwd = sqlPwd;
            _database = database;
            _server = server;
            _adminLogin = adminLogin;
            _adminPwd = adminPwd;
            _backupsFolder = backupsFolder;
            _adminFullName = adminFullName;
        }

        /// <summary>
        /// This reads the static flag, so a fresh instance still reports a step finished by an
        /// earlier instance.
        /// </summary>
        public bool Installed => _installed;

        /// <summary>
        /// Windows authentication is aimed at the target database itself, so this string only works
        /// once the database exists or has been restored.
        /// </summary>
        string DatabaseConnectionString => new SqlConnectionStringBuilder { DataSource = _server, InitialCatalog = _database, IntegratedSecurity = true }.ConnectionString;

        /// <summary>
        /// Returns true or throws. An exception leaves _installed false, so a later run repeats the
        /// step, and the existence check then keeps the already restored database.
        /// </summary>
        public bool Install()
        {
            var srv = new Server(new ServerConnection(_server));
            try
            {
                if (srv.Databases.Contains(_database))
                {
                    _main.UpdateProgress("Database " + _database + " already exists, it is kept");
                }
                else if (_bakFile != null)
                {
                    _main.StartAction("Restoring database " + _database + " from " + _bakFile + "...");
                    Restore(srv);
                    _main.EndAction("ok");
                }
                else
                {
                    // Without an existing database or a backup there is nothing to update, so the
                    // step stops before any login is created.
                    throw new Exception("Database " + _database + " does not exist on " + _server + " and no backup was chosen");
                }

                _main.StartAction("Updating database...");
                int version;
                // UpdateDB's own lock (state 2) needs the database held in state 1, as the updater and DbRestorer do.
                using (new csbehereupd.DBLock(DatabaseConnectionString, 1))
                    version = csbehereupd.DBUpdater.UpdateDB(DatabaseConnectionString);
                _main.EndAction("version " + version);

                // The database list is reloaded so the indexer finds a database restored earlier
                // in this call.
                srv.Databases.Refresh();
                var db = srv.Databases[_database];

                _main.StartAction("SQL login " + _sqlUser + "...");
                EnsureSqlLogin(srv, db, _sqlUser, _sqlPwd);
                _main.EndAction("ok");

                // The SQL admin login is optional and a blank name skips it, while the service
                // login is always ensured.
                if (!string.IsNullOrWhiteSpace(_adminLogin))
                {
                    _main.StartAction("SQL login " + _adminLogin + "...");
                    EnsureSqlLogin(srv, db, _adminLogin, _adminPwd);
                    _main.EndAction("ok");
                }

                _main.StartAction("Windows login " + _adminFullName + "...");
                // An existing Windows login is left as it is, but its database user and role are
                // still ensured below.
                if (!srv.Logins.Contains(_adminFullName))
                    new Login(srv, _adminFullName) { LoginType = LoginType.WindowsUser, DefaultDatabase = _database }.Create();
                EnsureDbOwner(db, _adminFullName);
                _main.EndAction("ok");

                if (!string.IsNullOrWhiteSpace(_backupsFolder))
                {
                    _main.StartAction("Backups folder " + _backupsFolder + "...");
                    using (var conn = new SqlConnection(DatabaseConnectionString))
                    using (var cmd = new SqlCommand("UPDATE csbehereglobals SET backupspath = @path", conn))
                    {
                        // The parameter carries the folder verbatim, and every row of
                        // csbehereglobals receives the same path.
                        cmd.Parameters.AddWithValue("@path", _backupsFolder);
                        conn.Open();
                        cmd.ExecuteNonQuery();
                    }
                    _main.EndAction("ok");
                }
            }
            finally
            {
                // This runs even when a stage throws, so the SMO connection is always released.
                srv.ConnectionContext.Disconnect();
            }

            _installed = true;
            return true;
        }

        /// <summary>Restores the backup's first set, with its files moved into the server's default data and log folders.</summary>
        void Restore(Server srv)
        {
            // ReplaceDatabase false makes the restore refuse to overwrite a database, and Install
            // calls this only when the name is absent.
            var restore = new Restore { Database = _database, Action = RestoreActionType.Database, ReplaceDatabase = false };
            restore.Devices.AddDevice(_bakFile, DeviceType.File);
            // When the server has no default data or log folder configured, the folder of the
            // master database is used instead.
            var dataPath = string.IsNullOrEmpty(srv.Settings.DefaultFile) ? srv.Information.MasterDBPath : srv.Settings.DefaultFile;
            var logPath = string.IsNullOrEmpty(srv.Settings.DefaultLog) ? srv.Information.MasterDBLogPath : srv.Settings.DefaultLog;
            foreach (DataRow file in restore.ReadFileList(srv).Rows)
            {
                var isLog = (string)file["Type"] == "L";
                var logical = (string)file["LogicalName"];
                // For a database "Shop" whose backup has logical files "Data" (type D) and "Log"
                // (type L), this gives Shop_Data.mdf in the data folder and Shop_Log.ldf in the
                // log folder. Any type other than L is treated as a data file.
                var physical = Path.Combine(isLog ? logPath : dataPath, _database + (isLog ? "_" + logical + ".ldf" : "_" + logical + ".mdf"));
                restore.RelocateFiles.Add(new RelocateFile(logical, physical));
            }
            restore.SqlRestore(srv);
        }

        static void EnsureSqlLogin(Server srv, Database db, string name, string password)
        {
            // The indexer yields null for an unknown login, which selects the create branch.
            var login = srv.Logins[name];
            if (login == null)
            {
                login = new Login(srv, name) { LoginType = LoginType.SqlLogin, DefaultDatabase = db.Name };
                // With enforcement off, the server does not check the password against the Windows
                // password policy.
                login.PasswordPolicyEnforced = false;
                login.Create(password);
            }
            else
            {
                // An existing login keeps its type and default database, and only its password is
                // reset, so a rerun's newly generated password matches the login.
                login.ChangePassword(password);
            }
            EnsureDbOwner(db, name);
        }

        static void EnsureDbOwner(Database db, string login)
        {
            var user = db.Users[login];
            if (user == null)
            {
                // The database user takes the same name as the login.
                user = new User(db, login) { Login = login };
                user.Create();
            }
            // Membership is checked first, so reruns do not add the role twice.
            if (!user.IsMember("db_owner"))
                user.AddToRole("db_owner");
        }
    }
}
