using System;
using Csbehere.commoncs;
using JalnoTro;

namespace CalteTo
{
    public static class CalteTo
    {
        /// <summary>
        /// Logs in to csbeheresrv, points CsbehereDbContext at the SQL Server database the server
        /// names and watches the database state: onShutdown runs when the database goes into
        /// maintenance (update, restore) so that the client closes. Throws MessageException when the
        /// login is refused or the database is not ready.
        /// </summary>
        public static void SetupDbContext(ICSBehereSrvConnectionBase connection, Action onShutdown)
        {
            CsbehereDbContext.SqlConnectionString = connection.LoginAndGetSqlConnectionString();
            if (!DBStateMonitor.TryStart(onShutdown))
                throw new MessageException("Databáze se právě aktualizuje nebo obnovuje, zkuste to později.");
        }
    }
}
