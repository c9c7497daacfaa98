/*
 * Models one installed service and the products it serves: client executables and web applications
 * listed in its configuration. ClientConfig and WebAppConfig hold semicolon-separated strings.
 * Setting either one rebuilds Clients or Apps, and those setters announce a change to AllProducts,
 * which yields the service, then its clients, then its web apps. WriteClientConfig and
 * WriteWebAppConfig save the strings back into the appSettings of the configuration that belongs
 * to ExecutablePath. The connection used for updates is derived from the provider connection
 * string by switching to integrated security.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Management;

namespace AlteRio
{
    public class CsBeHereServiceInfo : ProductInfo
    {
        public const string UpdaterApplicationName = "CsbehereUpdater";
        /// <summary>
        /// Strips password, user ID and application name from the given SQL Server connection
        /// string, then sets the updater's application name and Windows integrated security.
        /// Server, database and all other keys stay as given.
        /// </summary>
        public static string MakeUpdaterConnectionString(string providerconnectionstring)
        {
            var csb = new SqlConnectionStringBuilder(providerconnectionstring);
            csb.Remove("Password");
            csb.Remove("User ID");
            csb.Remove("App");
            csb.ApplicationName = UpdaterApplicationName;
            csb.IntegratedSecurity = true;
            return csb.ConnectionString;
        }

        private int? _dbVersion;
        public int? DBVersion { get => _dbVersion; set => SetProperty(ref _dbVersion, value); }
        public string FullName { get; set; }
        public string ServiceUser { get; set; }
        public string ProviderConnectionString { get; set; }
        public string UpdaterConnectionString => MakeUpdaterConnectionString(ProviderConnectionString);
        private string _clientConfig;
        public string ClientConfig
        {
            get => _clientConfig; set
            {
                SetProperty(ref _clientConfig, value);
                // A null or empty string yields an empty list. Otherwise each segment becomes a
                // client whose executable path is that segment, so "a.exe;b.exe" gives two
                // clients.
                Clients = !string.IsNullOrEmpty(_clientConfig) ?
                    _clientConfig
                    .Split(';')
                    .Select(c => new CsBeHereClientInfo(c))
                    .ToList() :
                    new List<CsBeHereClientInfo>();
            }
        }

        private string _webAppConfig;
        public string WebAppConfig
        {
            get => _webAppConfig; set
            {
                SetProperty(ref _webAppConfig, value);
                if (string.IsNullOrEmpty(_webAppConfig))
                    Apps = new List<WebAttendanceAppInfo>();
                else
                    Apps = _webAppConfig
                        .Split(';')
                        .Select(c =>
                        {
                            // A segment without a colon is a virtual path on the site "Default Web
                            // Site", and "Site:/path" gives site and path. More than one colon
                            // throws after the string has already been stored, so Apps is not
                            // rebuilt.
                            var ar = c.Split(':');
                            switch (ar.Count())
                            {
                                case 1: return new WebAttendanceAppInfo(@"Default Web Site", c);
                                case 2: return new WebAttendanceAppInfo(ar[0], ar[1]);
                                default: throw new ApplicationException($"WebApp corrupted?!: {c}");
                            }
                        })
                        .ToList();
            }
        }
        private List<CsBeHereClientInfo> _clients;
        public List<CsBeHereClientInfo> Clients
        {
            get => _clients;
            set
            {
                SetProperty(ref _clients, value);
                RaisePropertyChanged(nameof(AllProducts));
            }
        }
        private List<WebAttendanceAppInfo> _apps;
        public List<WebAttendanceAppInfo> Apps
        {
            get => _apps;
            set
            {
                SetProperty(ref _apps, value);
                RaisePropertyChanged(nameof(AllProducts));
            }
        }
        /// <summary>
        /// Requires ClientConfig and WebAppConfig to have been assigned first, since those setters
        /// are what create the two lists.
        /// </summary>
        public IEnumerable<ProductInfo> AllProducts =>
            _service().Concat(_clients.Concat<ProductInfo>(_apps));
        private IEnumerable<CsBeHereServiceInfo> _service()
        {
            yield return this;
        }
        public DateTime InstallDate { get; set; }
        public string Description { get; set; }
        public ManagementObject ServiceReference { get; set; }
        /// <summary>
        /// A newly created service starts out marked valid and selected for update.
        /// </summary>
        public CsBeHereServiceInfo()
        {
            IsPathValid = true;
            ToBeUpdated = true;
        }

        public string ServiceStatus { get; set; }
        public override string State => "Not versioned";
        public override string Type => "Service";

        public void StartService()
        {
            // Invokes the WMI StartService method on the Win32_Service object stored when the
            // service was found; ServiceReference must be set.
            ServiceReference.InvokeMethod("StartService", null);
        }

        public void WriteClientConfig()
        {
            // Removes any existing Clients entry before adding the current string, so the saved
            // key holds just ClientConfig.
            var config = ConfigurationManager.OpenExeConfiguration(ExecutablePath);
            config.AppSettings.Settings.Remove("Clients");
            config.AppSettings.Settings.Add("Clients", ClientConfig);
            config.Save();
        }
        public void WriteWebAppConfig()
        {
            var config = ConfigurationManager.OpenExeConfiguration(ExecutablePath);
            config.AppSettings.Settings.Remove("WebApps");
            config.AppSettings.Settings.Add("WebApps", WebAppConfig);
            config.Save();
        }

    }
}
