/*
 * Reads a service executable's configuration file. It takes the Clients and WebApps app settings,
 * which are null when absent, and the inner provider connection string of the Entity Framework
 * entry named by CsbehereDbContext.GlobalConnectionString.
 */
using System.Configuration;
using System.Data.EntityClient;
using JalnoTro;

namespace AlteRio
{
    public class ServiceConfiguration
    {
        public string ClientsString { get; private set; }
        public string WebAppsString { get; private set; }
        public string ProviderConnectionString { get; private set; }
        public ServiceConfiguration(string path)
        {
            var config = ConfigurationManager.OpenExeConfiguration(path);
            var connStrs = config.ConnectionStrings.ConnectionStrings;
            ClientsString = config.AppSettings.Settings["Clients"]?.Value;
            WebAppsString = config.AppSettings.Settings["WebApps"]?.Value;
            var eb1 = new EntityConnectionStringBuilder(CsbehereDbContext.GlobalConnectionString);
            // Looks the entry up by that name, so the configuration must contain it.
            var eb2 = new EntityConnectionStringBuilder(connStrs[eb1.Name].ConnectionString);
            ProviderConnectionString = eb2.ProviderConnectionString;
        }
    }
}
