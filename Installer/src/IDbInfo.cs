using System.Data.SqlClient;

namespace Installer
{
    /// <summary>
    /// The chosen database, as the licence step needs it.
    /// </summary>
    interface IDbInfo
    {
        SqlConnectionStringBuilder ConnectionStringBuilder { get; }
        string GetInstanceName();
        string GetDbName();
    }
}
