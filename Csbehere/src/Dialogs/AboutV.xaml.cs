/*
 * Builds the About window's view model from the assembly version, the server and database named in
 * the SQL connection string, the licence end date taken from a server call's result, and the
 * loaded add-ins.
 */
using System.Data.SqlClient;
using System.Windows;
using CalteTo;
using JalnoTro;

namespace Csbehere.Dialogs
{
    /// <summary>
    /// Version, database, licence and loaded add-ins of this client.
    /// </summary>
    public partial class AboutV : Window
    {
        public AboutV()
        {
            InitializeComponent();
            // SqlConnectionStringBuilder parses the connection string, so DataSource and
            // InitialCatalog yield the server and database names.
            var sql = new SqlConnectionStringBuilder(CsbehereDbContext.SqlConnectionString);
            DataContext = new AboutVM
            {
                Verze = typeof(AboutV).Assembly.GetName().Version.ToString(),
                Server = sql.DataSource,
                Database = sql.InitialCatalog,
                LicenceValidTo = ServerAccess.InvokeNoThrow(cbha => cbha.LicenseValidTo()).Item2,
                Addins = AddInAccess.AddinStore.Addins,
            };
        }
    }
}
