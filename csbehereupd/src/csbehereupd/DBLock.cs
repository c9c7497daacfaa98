/*
 * Claims a scoped hold on the single csbehereglobals row by moving its dbstate from targetState -
 * 1 up to targetState, and moves it back on Dispose only if this instance made the change. The
 * constructor and Dispose each open their own short connection and guard the change with a
 * conditional UPDATE, so a row changed by someone else between the read and the write makes the
 * call throw instead of overwriting it. The constructor keeps the connection string for the later
 * calls. EnsureExclusiveAccess and GetConnectedClients look at live server sessions whose program
 * name matches one of three CSBeHere names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading;

namespace csbehereupd
{
    public class DBLock : IDisposable
    {
        private string _connectionstring;

        /// <summary>
        /// State this lock moves the row into; targetState - 1 is the state it expects to find and
        /// restores on release.
        /// </summary>
        private int _targetState;

        /// <summary>
        /// True only when the constructor itself raised dbstate, so Dispose never lowers a state
        /// that was already at targetState beforehand.
        /// </summary>
        private bool lockOK;

        private bool disposedValue;

        /// <summary>
        /// Example with targetState 2: dbstate 1 becomes 2 and lockOK is set; dbstate 2 is accepted
        /// with no write and no later revert; any other value such as 0 or 3 throws.
        /// </summary>
        public DBLock(string connectionstring, int targetState = 1)
        {
            _connectionstring = connectionstring;
            _targetState = targetState;
            using (SqlConnection con = new SqlConnection(_connectionstring))
            {
                con.Open();
                SqlCommand selcomm = new SqlCommand("select dbversion, dbstate from csbehereglobals", con);
                SqlDataReader reader = selcomm.ExecuteReader();
                reader.Read();
                int dbver = (int)reader["dbversion"];
                // The WHERE on both dbversion and the old dbstate makes the update fail to match
                // if another process changed the row after the SELECT, which the row count check
                // below turns into an exception.
                SqlCommand updcomm = new SqlCommand("update csbehereglobals set dbstate = @newdbstate where dbversion = @dbversion and dbstate = @olddbstate", con);
                updcomm.Parameters.Add("@newdbstate", SqlDbType.SmallInt);
                updcomm.Parameters.Add("@dbversion", SqlDbType.Int);
                updcomm.Parameters.Add("@olddbstate", SqlDbType.SmallInt);
                updcomm.Parameters["@dbversion"].Value = dbver;
                short dbstate = (short)reader["dbstate"];
                reader.Close();
                if ((int)dbstate == _targetState - 1)
                {
                    updcomm.Parameters["@olddbstate"].Value = _targetState - 1;
                    updcomm.Parameters["@newdbstate"].Value = _targetState;
                    if (updcomm.ExecuteNonQuery() != 1)
                    {
                        throw new Exception($"setting dbstate to {_targetState} failed");
                    }
                    lockOK = true;
                }
                else if ((int)dbstate != _targetState)
                {
                    throw new Exception("Database not in consistent state");
                }
            }
        }

        /// <summary>
        /// Polls every pollRate ms until no matching session is connected to the current database
        /// or timeOut ms pass; with the defaults that is roughly ten checks.
        /// </summary>
        public bool EnsureExclusiveAccess(int timeOut = 10000, int pollRate = 1000)
        {
            DateTime endTO = DateTime.Now + TimeSpan.FromMilliseconds(timeOut);
            using (SqlConnection con = new SqlConnection(_connectionstring))
            {
                con.Open();
                SqlCommand comm = new SqlCommand("select count(*) from sysprocesses where program_name in (@oldname, @servername, @clientname) and dbid = db_id()", con);
                comm.Parameters.AddWithValue("oldname", "CSBeHere");
                comm.Parameters.AddWithValue("servername", "CSBeHere server");
                comm.Parameters.AddWithValue("clientname", "CSBeHere client");
                while ((int)comm.ExecuteScalar() > 0 && DateTime.Now < endTO)
                {
                    Thread.Sleep(pollRate);
                }
            }
            // True means the loop stopped before the deadline, that is, the matching sessions went
            // away in time.
            return endTO > DateTime.Now;
        }

        /// <summary>
        /// This is an iterator, so the connection opens only when enumeration starts and closes
        /// when it finishes or the enumerator is disposed. DISTINCT collapses several sessions from
        /// the same host, program and process into one tuple.
        /// </summary>
        public IEnumerable<(string host, string program, int pid)> GetConnectedClients()
        {
            using (SqlConnection conn = new SqlConnection(_connectionstring))
            {
                conn.Open();
                SqlCommand comm = new SqlCommand("select distinct host_name, program_name, host_process_id from sys.dm_exec_sessions where program_name in (@oldname, @servername, @clientname) and database_id = db_id()", conn);
                comm.Parameters.AddWithValue("oldname", "CSBeHere");
                comm.Parameters.AddWithValue("servername", "CSBeHere server");
                comm.Parameters.AddWithValue("clientname", "CSBeHere client");
                using (SqlDataReader reader = comm.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        yield return (reader.GetString(0), reader.GetString(1), reader.GetInt32(2));
                    }
                }
            }
        }

        /// <summary>
        /// Re-reads the row and lowers dbstate from targetState to targetState - 1 only if it still
        /// equals targetState; if something else moved it meanwhile, it is left as is.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (lockOK)
                {
                    using (SqlConnection con = new SqlConnection(_connectionstring))
                    {
                        con.Open();
                        SqlCommand selcomm = new SqlCommand("select dbversion, dbstate from csbehereglobals", con);
                        SqlDataReader reader = selcomm.ExecuteReader();
                        reader.Read();
                        int dbver = (int)reader["dbversion"];
                        short dbstate = (short)reader["dbstate"];
                        reader.Close();
                        if (dbstate == _targetState)
                        {
                            SqlCommand updcomm = new SqlCommand("update csbehereglobals set dbstate = @newdbstate where dbversion = @dbversion and dbstate = @olddbstate", con)
                            {
                                Parameters = {
                                    { "@newdbstate", SqlDbType.SmallInt },
                                    { "@dbversion", SqlDbType.Int },
                                    { "@olddbstate", SqlDbType.SmallInt }
                                }
                            };
                            updcomm.Parameters["@dbversion"].Value = dbver;
                            updcomm.Parameters["@olddbstate"].Value = _targetState;
                            updcomm.Parameters["@newdbstate"].Value = _targetState - 1;
                            if (updcomm.ExecuteNonQuery() != 1)
                            {
                                throw new Exception($"setting dbstate to {_targetState} failed");
                            }
                        }
                    }
                }
                // Set only after the revert succeeds, so if the revert throws, a later Dispose
                // call tries again.
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
        }
    }
}
