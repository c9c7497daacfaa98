using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Microsoft.Win32;

namespace Library
{
    /// <summary>
    /// SQL Server helpers of the installer; an instance is given as "server\instance" and reached with integrated security.
    /// </summary>
    public static class CSSqlServer
    {
        private static string InstanceConnectionString(string instance)
            => new SqlConnectionStringBuilder { DataSource = instance, IntegratedSecurity = true, InitialCatalog = "master" }.ConnectionString;

        /// <summary>
        /// Opens and closes a connection; throws when the server cannot be reached or the login fails.
        /// </summary>
        public static void TestServerConnect(string connectionString)
        {
            using (var conn = new SqlConnection(connectionString))
                conn.Open();
        }

        /// <summary>
        /// True when the current Windows user may create databases on the instance.
        /// </summary>
        public static bool CheckUserPermissions(string instance)
        {
            var res = SqlDataQuery("SELECT HAS_PERMS_BY_NAME(NULL, NULL, 'CREATE ANY DATABASE')", instance);
            return res.Length > 0 && res[0][0] is int i && i == 1;
        }

        /// <summary>
        /// Runs the query on the instance's master database and returns its rows as arrays of column values.
        /// </summary>
        public static object[][] SqlDataQuery(string query, string instance)
        {
            var rows = new List<object[]>();
            using (var conn = new SqlConnection(InstanceConnectionString(instance)))
            using (var cmd = new SqlCommand(query, conn))
            {
                conn.Open();
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
            }
            return rows.ToArray();
        }

        /// <summary>
        /// Instances installed on this computer, from the registry (both registry views): ".\NAME", or "." for the default instance.
        /// </summary>
        public static IEnumerable<string> LocalNamedInstances()
        {
            var result = new List<string>();
            foreach (var view in new[] { RegistryView.Registry64, RegistryView.Registry32 })
                using (var hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
                using (var key = hklm.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL"))
                {
                    if (key == null)
                        continue;
                    foreach (var name in key.GetValueNames())
                        result.Add(name == "MSSQLSERVER" ? "." : @".\" + name);
                }
            return result.Distinct().ToList();
        }

        /// <summary>
        /// Servers that answer the SQL Browser broadcast (SMO).
        /// </summary>
        public static IEnumerable<string> ServersSmo()
        {
            var table = Microsoft.SqlServer.Management.Smo.SmoApplication.EnumAvailableSqlServers(false);
            return table.Rows.Cast<DataRow>().Select(r => (string)r["Name"]).ToList();
        }
    }
}
