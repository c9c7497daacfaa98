using System.Data.SqlClient;

namespace DbRestorer
{
    /// <summary>
    /// Helper for connection strings
    /// </summary>
    public static class ConnectionStringUtils
    {
        /// <summary>
        /// Connection string used to access the database for restore
        /// </summary>
        public static string TransformConnectionString(string cs)
        {
            return new SqlConnectionStringBuilder(cs) { ApplicationName = "DbRestorer" }.ConnectionString;
        }
    }
}
