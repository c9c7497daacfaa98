/*
 * Makes full SQL Server backups of the database named in a connection string. Both methods first
 * read dbversion from the first row of csbehereglobals. From version 22 on they also read
 * backupspath as the target folder, and a null folder becomes an empty string. Each then runs
 * BACKUP DATABASE and passes the path as a parameter. BackupDB makes up a timestamped file name
 * and returns it, while BackupDBInteractive takes the name from the caller and reports progress
 * percentages.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace MilaLio
{
    public static class DBUtils
    {
        /// <summary>
        /// backupname is the database name, "_V", the schema version and the local time as
        /// yyyyMMdd_HHmmss, so database Db at version 25 gives Db_V25_ followed by the timestamp.
        /// When backupspath is empty, Path.Combine returns that name alone.
        /// </summary>
        public static void BackupDB(String connectionstring, out String backupname, out String fullbackuppath)
        {
            using (var conn = new SqlConnection(connectionstring))
            {
                conn.Open();
                String globalbackuppath = string.Empty;
                var cmd = new SqlCommand("select * from csbehereglobals", conn);
                var r = cmd.ExecuteReader();
                if (!r.Read())
                    throw new Exception("Table csbehereglobals empty!");
                int version = (int)r["dbversion"];
                if (version >= 22)
                    globalbackuppath = r["backupspath"] == DBNull.Value ? String.Empty : (String)r["backupspath"];
               // The reader must be closed before the next command runs on this connection,
               // because a connection allows only one open reader by default.
               r.Close();

                backupname = $"{conn.Database}_V{version}_{DateTime.Now.ToString("yyyyMMdd_HHmmss")}";
                fullbackuppath = Path.Combine(globalbackuppath, backupname);

           
                cmd = new SqlCommand($"backup database [{conn.Database}] to disk=@fullbackuppath", conn);
                cmd.Parameters.Add("@fullbackuppath", SqlDbType.NVarChar).Value = fullbackuppath;
                // Zero means no timeout, so a long backup is not cut off at the default 30
                // seconds.
                cmd.CommandTimeout = 0;
                cmd.ExecuteNonQuery();

            }
        }

        public static void BackupDBInteractive(string connectionstring, string filename, string description, bool overwrite, Action<int> progressCallback)
        {
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                conn.Open();

                String globalbackuppath = string.Empty;
                var cmd = new SqlCommand("select * from csbehereglobals", conn);
                var r = cmd.ExecuteReader();
                if (!r.Read())
                    throw new ApplicationException("Nepodařilo se navázet spojení.");
                if ((int)r["dbversion"] >= 22)
                    globalbackuppath = r["backupspath"] == DBNull.Value ? String.Empty : (String)r["backupspath"];
                r.Close();

                int last = -1;
                // WITH STATS makes the server send progress as info messages. A message with
                // exactly one run of digits, such as "10 percent processed.", yields 10, while a
                // message with two separate numbers does not match the pattern.
                SqlInfoMessageEventHandler messageCallback = (s, e) =>
                {
                    var match = Regex.Match(e.Message, @"^\D*(\d+)\D*$");

                    if (match.Success && int.TryParse(match.Groups[1].Value, out var percentage) && percentage > last)
                        progressCallback(percentage);
                };

                conn.InfoMessage += messageCallback;
                try
                {
                    // When overwrite is true, INIT overwrites the existing backup sets in the file
                    // instead of appending a new one.
                    SqlCommand backupCommand = new SqlCommand($"backup database [{conn.Database}] to disk=@backupname with stats, description=@desc" + (overwrite ? ", init" : ""), conn)
                    {
                        CommandTimeout = 0,
                        Parameters = { { "@backupname", SqlDbType.NVarChar }, { "@desc", SqlDbType.NVarChar } }
                    };
                    backupCommand.Parameters["@backupname"].Value = Path.Combine(globalbackuppath, filename);
                    backupCommand.Parameters["@desc"].Value = description ?? string.Empty;
                    backupCommand.ExecuteScalar();
                }
                finally
                {
                    conn.InfoMessage -= messageCallback;
                }
            }
        }
    }
}
