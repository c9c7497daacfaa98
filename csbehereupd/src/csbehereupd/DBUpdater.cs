/*
 * Brings a database up to LastUpdate by running the embedded update scripts one after another,
 * after first checking the SHA-1 hash of each against its stored value. Before that it converts
 * Quartz job data stored in binary form into JSON. The scripts run under a DBLock at state 2 and
 * are logged to updatelogs and updatescripts. dbversion rises by one after each script, so a
 * failure leaves it at the last script that finished. On any error the log row gets the message
 * and dbstate is set to 3. RestoreDB restores a backup, forces dbstate to 1 and then calls
 * UpdateDB, so the restored copy is brought to the current version. The other members check
 * restore permissions, read the version, list backups and set a user's greeting.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Text;
using Quartz.Simpl;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;

namespace csbehereupd
{
    public static class DBUpdater
    {
        /// <summary>
        /// Number of the last embedded script; UpdateDB runs update{dbversion+1} through
        /// update{LastUpdate}.
        /// </summary>
        private const int LastUpdate = 122;

        public static int TargetDBVersion => LastUpdate;

        /// <summary>
        /// The two role checks are OR-ed after COALESCE turns a NULL into 0, so being a member of
        /// either sysadmin or dbcreator gives true. Returns null, with executingUser null, when the
        /// query returns no row.
        /// </summary>
        public static bool? HasRestoreRoles(string connectionstring, out string executingUser)
        {
            using (var con = new SqlConnection(connectionstring))
            {
                con.Open();
                var rolecomm = new SqlCommand("SELECT SUSER_NAME() as 'user', COALESCE(IS_SRVROLEMEMBER('sysadmin'), 0) | COALESCE(IS_SRVROLEMEMBER('dbcreator'), 0) as 'permitted'", con);
                using (var reader = rolecomm.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        executingUser = reader["user"] as string;
                        return (int)reader["permitted"] == 1;
                    }
                    else
                    {
                        executingUser = null;
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Connects to master because the target database is being replaced. Escaping ] as ]] keeps
        /// the name valid inside brackets, so "a]b" becomes [a]]b]. SINGLE_USER WITH ROLLBACK
        /// IMMEDIATE disconnects other sessions before RESTORE. position picks the backup set
        /// inside the file. Broker and multi-user access are turned back on afterwards.
        /// </summary>
        public static void SimpleRestoreDB(string connectionstring, string backuppath, int position = 1)
        {
            var connb = new SqlConnectionStringBuilder(connectionstring);
            string dbname = connb.InitialCatalog.Replace("]", "]]");
            connb.InitialCatalog = "master";
            using (var con = new SqlConnection(connb.ConnectionString))
            {
                con.Open();
                var comm = new SqlCommand($"ALTER DATABASE [{dbname}] SET SINGLE_USER WITH ROLLBACK IMMEDIATE;RESTORE DATABASE [{dbname}] FROM disk=@backupname WITH replace, file = @position;ALTER DATABASE [{dbname}] SET ENABLE_BROKER;ALTER DATABASE [{dbname}] SET MULTI_USER", con)
                {
                    CommandTimeout = 0,
                    Parameters = {
                        { "@backupname", SqlDbType.NVarChar }
                    }
                };
                comm.Parameters["@backupname"].Value = backuppath;
                comm.Parameters.Add("@position", SqlDbType.Int);
                comm.Parameters["@position"].Value = position;
                comm.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Any failure, including one from the UpdateDB call, is rethrown wrapped with a message
        /// and the original as its inner exception.
        /// </summary>
        public static void RestoreDB(string connectionstring, string backuppath, int position = 1, int? userid = null)
        {
            try
            {
                SimpleRestoreDB(connectionstring, backuppath, position);
                using (var con = new SqlConnection(connectionstring))
                {
                    con.Open();
                    var selcomm = new SqlCommand("select dbstate from csbehereglobals", con);
                    var reader = selcomm.ExecuteReader();
                    reader.Read();
                    var dbState = (short)reader["dbstate"];
                    reader.Close();
                    // A nonzero state means the backup was taken mid-operation; the chosen user is
                    // warned through their greeting.
                    if (dbState != 0 && userid.HasValue)
                    {
                        SetUsersGreeting(connectionstring, userid.Value, $"Pozor, obnovená záloha nebyla v konzistetním stavu ({dbState}).");
                    }
                    // No WHERE clause: the single globals row is forced to state 1 whatever it
                    // held, which is the state that the DBLock(…, 2) inside UpdateDB expects.
                    var comm = new SqlCommand("update csbehereglobals set dbstate = @newdbstate", con);
                    comm.Parameters.AddWithValue("@newdbstate", 1);
                    if (comm.ExecuteNonQuery() != 1)
                    {
                        throw new Exception("setting dbstate to 1 failed");
                    }
                    UpdateDB(connectionstring);
                }
            }
            catch (Exception ex)
            {
                throw new Exception($"Database could not be restored after error in update: {ex.Message}", ex);
            }
        }

        /// <summary>
        /// Throws unless exactly one persons row matches, so an unknown personid is an error rather
        /// than a silent no-op.
        /// </summary>
        public static void SetUsersGreeting(string connectionstring, int personid, string greetingMessage)
        {
            using (var con = new SqlConnection(connectionstring))
            {
                con.Open();
                var comm = new SqlCommand("update persons set greeting = @greeting where personid = @personid", con);
                comm.Parameters.AddWithValue("@personid", personid);
                comm.Parameters.AddWithValue("@greeting", greetingMessage);
                if (comm.ExecuteNonQuery() != 1)
                {
                    throw new Exception($"Setting person's ({personid}) greeting failed");
                }
            }
        }

        /// <summary>
        /// Reads only the first row of csbehereglobals; dbstate is selected but ignored.
        /// </summary>
        public static int GetDBVersion(string connectionstring)
        {
            using (var con = new SqlConnection(connectionstring))
            {
                con.Open();
                var selcomm = new SqlCommand("select dbversion, dbstate from csbehereglobals", con);
                var reader = selcomm.ExecuteReader();
                reader.Read();
                var dbver = (int)reader["dbversion"];
                reader.Close();
                return dbver;
            }
        }

        /// <summary>
        /// One backup history entry for the current database, as read by GetAllBackups.
        /// </summary>
        public class DbBackup
        {
            public string FullPath { get; set; }

            public DateTime CreationDate { get; set; }

            public DateTime BackupDate { get; set; }
        }

        /// <summary>
        /// Reads msdb backup history for the database named in the connection's initial catalog.
        /// The join with backupmediafamily gives one entry per device row. Column 1 is the backup
        /// start date and column 2 the database creation date, mapped to BackupDate and
        /// CreationDate in that order. Returns an empty list when there is no history.
        /// </summary>
        public static List<DbBackup> GetAllBackups(string connectionstring)
        {
            var result = new List<DbBackup>();
            using (var con = new SqlConnection(connectionstring))
            {
                con.Open();
                var comm = new SqlCommand(@"SELECT m.physical_device_name, s.backup_start_date, s.database_creation_date 
                                            FROM msdb.dbo.backupset s 
                                            INNER JOIN msdb.dbo.backupmediafamily m ON s.media_set_id = m.media_set_id 
                                            WHERE s.database_name = @dbname", con)
                {
                    Parameters = {
                        { "@dbname", SqlDbType.NVarChar }
                    }
                };
                comm.Parameters["@dbname"].Value = con.Database;
                var reader = comm.ExecuteReader();
                while (reader.Read())
                {
                    result.Add(new DbBackup {
                        FullPath = reader.GetFieldValue<string>(0),
                        BackupDate = reader.GetFieldValue<DateTime>(1),
                        CreationDate = reader.GetFieldValue<DateTime>(2)
                    });
                }
                reader.Close();
            }
            return result;
        }

        public static int UpdateDB(string connectionstring)
        {
            // Encryption is switched off for the main connection, which this method opens with
            // Microsoft.Data.SqlClient.
            var connb = new SqlConnectionStringBuilder(connectionstring)
            {
                Encrypt = false
            };
            using (var con = new Microsoft.Data.SqlClient.SqlConnection(connb.ConnectionString))
            {
                con.Open();
                var quartzCheck = new Microsoft.Data.SqlClient.SqlCommand("select object_id('QRTZ_JOB_DETAILS')", con);
                // object_id returns NULL when the Quartz table does not exist, and then the
                // conversion is skipped.
                if (!Convert.IsDBNull(quartzCheck.ExecuteScalar()))
                {
                    var comm = new Microsoft.Data.SqlClient.SqlCommand("select sched_name, job_name, job_group, JOB_DATA from QRTZ_JOB_DETAILS WHERE JOB_DATA is not null", con);
                    var orig = new BinaryObjectSerializer();
                    var dest = new JsonObjectSerializer();
                    orig.Initialize();
                    dest.Initialize();
                    using (var reader = (Microsoft.Data.SqlClient.SqlDataReader)comm.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            object jd;
                            try
                            {
                                // Data that already parses as JSON is left unchanged; only rows
                                // where JSON parsing throws are treated as binary-serialized and
                                // rewritten.
                                jd = dest.DeSerialize<object>((byte[])reader["JOB_DATA"]);
                            }
                            catch (Newtonsoft.Json.JsonReaderException)
                            {
                                jd = orig.DeSerialize<object>((byte[])reader["JOB_DATA"]);
                                var newData = dest.Serialize(jd);
                                // new connection because of reader
                                using (var updcon = new SqlConnection(connectionstring))
                                {
                                    updcon.Open();
                                    var upd = new SqlCommand("update QRTZ_JOB_DETAILS set JOB_DATA = @p0 where sched_name = @p1 and job_name = @p2 and job_group = @p3", updcon);
                                    upd.Parameters.AddWithValue("@p0", newData);
                                    upd.Parameters.AddWithValue("@p1", reader["sched_name"]);
                                    upd.Parameters.AddWithValue("@p2", reader["job_name"]);
                                    upd.Parameters.AddWithValue("@p3", reader["job_group"]);
                                    upd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
                var selcomm = new Microsoft.Data.SqlClient.SqlCommand("select dbversion, dbstate from csbehereglobals", con);
                var rdr = (Microsoft.Data.SqlClient.SqlDataReader)selcomm.ExecuteReader();
                rdr.Read();
                var dbver = (int)rdr["dbversion"];
                rdr.Close();
                // An up-to-date database returns at once, with no log row and no statistics
                // refresh.
                if (dbver == LastUpdate)
                {
                    return dbver;
                }
                // Every pending script's hash is checked before anything is written, so one bad
                // script stops the run before any log row or state change. For example, with
                // dbversion 120 it checks update121 and update122.
                for (int i = dbver + 1; i <= LastUpdate; i++)
                {
                    var scriptbytes = (byte[])Resource.ResourceManager.GetObject("update" + i.ToString());
                    string schash = Resource.ResourceManager.GetString("update" + i.ToString() + "_sha");
                    if (!HashCompare.CompareHashes(HashCompare.GetFileHash(scriptbytes), schash))
                    {
                        throw new Exception("Hash of " + i.ToString() + " incorrect!");
                    }
                }
                // Both statements run in one batch, and the SELECT returns the new log id used by
                // every later log update.
                var logcomm = new Microsoft.Data.SqlClient.SqlCommand("insert into updatelogs (fromversion, toversion, start) values (@fromversion, @toversion, getdate()) select cast(scope_identity() as int)", con);
                logcomm.Parameters.Add("@fromversion", SqlDbType.Int);
                logcomm.Parameters.Add("@toversion", SqlDbType.Int);
                logcomm.Parameters["@fromversion"].Value = dbver;
                logcomm.Parameters["@toversion"].Value = LastUpdate;
                var logid = (int)logcomm.ExecuteScalar();
                try
                {
                    // DBLock moves dbstate from 1 to 2, or accepts 2 as already set. The dbversion
                    // update below also requires dbstate = 2. If an exception leaves this block,
                    // the lock's Dispose runs before the catch, which then overwrites the state
                    // with 3.
                    using (new DBLock(connectionstring, 2))
                    {
                        var updatecomm = new Microsoft.Data.SqlClient.SqlCommand("update csbehereglobals set dbversion = @newdbversion where dbversion = @olddbversion and dbstate = 2", con);
                        updatecomm.Parameters.Add("@newdbversion", SqlDbType.Int);
                        updatecomm.Parameters.Add("@olddbversion", SqlDbType.Int);
                        var scripcomm = new Microsoft.Data.SqlClient.SqlCommand("insert into updatescripts (updatelogid, version, script, scripthash_sha, started) values (@updatelogid, @version, @script, @scripthash_sha, getdate())", con);
                        scripcomm.Parameters.Add("@updatelogid", SqlDbType.Int);
                        scripcomm.Parameters.Add("@version", SqlDbType.SmallInt);
                        scripcomm.Parameters.Add("@script", SqlDbType.NVarChar);
                        // 20 bytes matches the length of a SHA-1 hash computed below.
                        scripcomm.Parameters.Add("@scripthash_sha", SqlDbType.Binary, 20);
                        scripcomm.Parameters["@updatelogid"].Value = logid;
                        var endscript = new Microsoft.Data.SqlClient.SqlCommand("update updatescripts set ended = getdate() where updatelogid = @updatelogid and version = @version and ended is null", con);
                        endscript.Parameters.Add("@updatelogid", SqlDbType.Int);
                        endscript.Parameters.Add("@version", SqlDbType.SmallInt);
                        endscript.Parameters["@updatelogid"].Value = logid;
                        var sha1 = SHA1.Create();
                        var smocon = new Microsoft.SqlServer.Management.Common.ServerConnection(con);
                        var scriptobj = new Server(smocon);
                        // Each script is logged as started, executed, marked ended, and then
                        // dbversion moves from i - 1 to i. With dbversion 120 that gives 120→121,
                        // then 121→122.
                        for (int i = dbver + 1; i <= LastUpdate; i++)
                        {
                            var scriptbytes = (byte[])Resource.ResourceManager.GetObject("update" + i.ToString());
                            // Scripts are decoded with the system default encoding; the hash
                            // stored alongside is taken from the raw bytes.
                            string script = Encoding.Default.GetString(scriptbytes);
                            scripcomm.Parameters["@version"].Value = i;
                            scripcomm.Parameters["@script"].Value = script;
                            scripcomm.Parameters["@scripthash_sha"].Value = sha1.ComputeHash(scriptbytes);
                            scripcomm.ExecuteNonQuery();
                            // Runs the script through SMO on the same connection that is used for
                            // the logging commands.
                            scriptobj.ConnectionContext.ExecuteNonQuery(script);
                            endscript.Parameters["@version"].Value = i;
                            if (endscript.ExecuteNonQuery() != 1)
                            {
                                throw new Exception("Update updatescripts failed!");
                            }
                            updatecomm.Parameters["@olddbversion"].Value = i - 1;
                            updatecomm.Parameters["@newdbversion"].Value = i;
                            if (updatecomm.ExecuteNonQuery() != 1)
                            {
                                throw new Exception("updating dbversion failed");
                            }
                        }
                        // Requires exactly one log row that is neither finished nor marked with an
                        // error; otherwise it throws and the catch records the failure.
                        var finalLog = new Microsoft.Data.SqlClient.SqlCommand("update updatelogs set finished = getdate() where updatelogid = @updatelogid and finished is null and error is null", con);
                        finalLog.Parameters.Add("@updatelogid", SqlDbType.Int);
                        finalLog.Parameters["@updatelogid"].Value = logid;
                        if (finalLog.ExecuteNonQuery() != 1)
                        {
                            throw new Exception("final update updatelogs failed");
                        }
                    }
                }
                catch (Exception ex)
                {
                    var errorLog = new Microsoft.Data.SqlClient.SqlCommand("update updatelogs set finished = getdate(), error = @error where updatelogid = @updatelogid", con);
                    errorLog.Parameters.Add("@error", SqlDbType.NVarChar);
                    errorLog.Parameters.Add("@updatelogid", SqlDbType.Int);
                    errorLog.Parameters["@error"].Value = ex.Message;
                    errorLog.Parameters["@updatelogid"].Value = logid;
                    errorLog.ExecuteNonQuery();
                    // No WHERE clause: the globals row is set to 3 whatever it held, and the
                    // original exception is then rethrown.
                    var setDbStateCorrupted = new Microsoft.Data.SqlClient.SqlCommand("update csbehereglobals set dbstate = 3", con);
                    setDbStateCorrupted.ExecuteNonQuery();
                    throw;
                }

                // Refreshes statistics only after a successful run of scripts.
                var updateStatistics = new Microsoft.Data.SqlClient.SqlCommand("exec sp_updatestats", con);
                updateStatistics.ExecuteNonQuery();

                // Returns the version the database had before the scripts ran, not the new one.
                return dbver;
            }
        }
    }
}
