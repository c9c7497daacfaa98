/*
 * Install runs its steps in a fixed order and reports each one as a StartAction/EndAction progress
 * line. It copies the files, edits the service's exe configuration and registers or reconfigures
 * the Windows service through sc.exe. It then gets the licence through the injected callback, and
 * finally starts the service and waits for it. A failing step throws instead of returning false;
 * Install only ever returns true. EntityConnectionString and SetConnectionString are internal
 * static so that IISInstaller can build and write the same connection string into the web app.
 */
using System;
using System.Configuration;
using System.Data.EntityClient;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.ServiceModel.Configuration;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Xml;
using Library;

namespace Installer.Installers
{
    /// <summary>
    /// Service step: copies the service, writes its configuration (database, clients, certificate, licence server),
    /// registers it with the service control manager under the admin account, gets the licence and starts it.
    /// </summary>
    class CSServiceInstaller
    {
        /// <summary>Address of the licence server, from the installer's configuration (appSetting LicenseUrl).</summary>
        public static string licenseurl = ConfigurationManager.AppSettings["LicenseUrl"];

        readonly IInstallerMain _main;
        /// <summary>
        /// Supplied by the caller and waited on synchronously during Install, after registration
        /// and before the service is started.
        /// </summary>
        readonly Func<Task> _queryLicence;

        public CSServiceInstaller(IInstallerMain main, Func<Task> queryLicence)
        {
            _main = main;
            _queryLicence = queryLicence;
        }

        public bool Installed { get; private set; }

        public string DestinationDir { get; set; }
        public string SourceDir { get; set; }
        public string ServiceName { get; set; }
        public string DisplayName { get; set; }
        public string AcountName { get; set; }
        public string AcountPassword { get; set; }
        public string SQLServer { get; set; }
        public string Database { get; set; }
        public string SQLUser { get; set; }
        public string SQLPasswd { get; set; }
        public string CertificateName { get; set; }
        public string ClientFilePath { get; set; }

        public string ServiceFilePath => Path.Combine(DestinationDir, Properties.Resources.ServiceFileName);

        /// <summary>The EF connection string of the CSBeHere model with a SQL login.</summary>
        internal static string EntityConnectionString(string server, string database, string user, string password)
        {
            // The metadata names the three CsbehereDataModel model resources. The inner SQL Server
            // string uses a SQL login, not integrated security, and enables multiple active result
            // sets. For example, server "srv" and database "db" give a provider string with Data
            // Source=srv and Initial Catalog=db.
            return new EntityConnectionStringBuilder
            {
                Metadata = "res://*/CsbehereDataModel.csdl|res://*/CsbehereDataModel.ssdl|res://*/CsbehereDataModel.msl",
                Provider = "System.Data.SqlClient",
                ProviderConnectionString = new SqlConnectionStringBuilder
                {
                    DataSource = server,
                    InitialCatalog = database,
                    UserID = user,
                    Password = password,
                    MultipleActiveResultSets = true,
                    ApplicationName = "EntityFramework"
                }.ConnectionString
            }.ConnectionString;
        }

        public bool Install()
        {
            _main.StartAction("Copying service to " + DestinationDir + "...");
            CSDirectoriesFiles.CopyAll(SourceDir, DestinationDir, true);
            _main.EndAction("ok");

            _main.StartAction("Configuring service...");
            // Given the exe path, this opens the configuration file that sits beside the
            // executable (the exe path plus ".config").
            var config = ConfigurationManager.OpenExeConfiguration(ServiceFilePath);
            SetConnectionString(config, EntityConnectionString(SQLServer, Database, SQLUser, SQLPasswd));
            SetAppSetting(config, "Clients", ClientFilePath);
            var client = ServiceModelSectionGroup.GetSectionGroup(config)?.Client;
            // Only endpoints whose contract name ends in ILicensing are redirected. With no
            // LicenseUrl configured, every endpoint keeps its shipped address.
            if (client != null && !string.IsNullOrEmpty(licenseurl))
                foreach (ChannelEndpointElement endpoint in client.Endpoints)
                    if (endpoint.Contract.EndsWith("ILicensing"))
                        endpoint.Address = new Uri(licenseurl);
            // The file is saved before the XML edit below, so the XmlDocument loads the updated
            // file and its own save is not overwritten.
            config.Save();
            // The notification host finds its TLS certificate by the name the certificate step gave it (CN=<name>). Written
            // as XML: reading the behaviors section would load the service's own behavior extensions, which live beside it.
            if (!string.IsNullOrEmpty(CertificateName))
            {
                var doc = new XmlDocument();
                doc.Load(config.FilePath);
                // Every serviceCertificate element under any service behavior gets the new
                // findValue. If none exist, the file is saved unchanged.
                foreach (XmlElement certificate in doc.SelectNodes("/configuration/system.serviceModel/behaviors/serviceBehaviors/behavior/serviceCredentials/serviceCertificate"))
                    certificate.SetAttribute("findValue", CertificateName);
                doc.Save(config.FilePath);
            }
            _main.EndAction("ok");

            // An existing service is reconfigured with the same settings that create would use.
            // This keeps reruns from trying to create the name a second time.
            if (CSService.ServiceIsInstalled(ServiceName))
            {
                _main.StartAction("Reconfiguring service " + ServiceName + "...");
                // sc.exe expects "key= value" with a space after the equals sign. The escaped
                // inner quotes keep a binPath containing spaces as one quoted path.
                Sc($"config \"{ServiceName}\" binPath= \"\\\"{ServiceFilePath}\\\"\" start= auto obj= \"{AcountName}\" password= \"{AcountPassword}\" DisplayName= \"{DisplayName}\"");
            }
            else
            {
                _main.StartAction("Registering service " + ServiceName + "...");
                Sc($"create \"{ServiceName}\" binPath= \"\\\"{ServiceFilePath}\\\"\" start= auto obj= \"{AcountName}\" password= \"{AcountPassword}\" DisplayName= \"{DisplayName}\"");
            }
            _main.EndAction("ok");

            _main.StartAction("Getting licence...");
            // Wait blocks until the licence call finishes. A failure arrives wrapped in an
            // AggregateException and stops the installation before the service starts.
            _queryLicence().Wait();
            _main.EndAction("done");

            _main.StartAction("Starting service " + ServiceName + "...");
            using (var service = new ServiceController(ServiceName))
            {
                service.Start();
                // Throws if the service is not running within 60 seconds. Otherwise the progress
                // line shows the status actually reached.
                service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(60));
                _main.EndAction(service.Status.ToString());
            }

            Installed = true;
            return true;
        }

        /// <summary>
        /// Puts the database's connection string in place of the one the config holds (service and web app alike).
        /// </summary>
        internal static void SetConnectionString(Configuration config, string connectionString)
        {
            // Removing the entry first means an existing connection string of that name is
            // replaced, not duplicated.
            var name = Properties.Resources.ServiceAppConfConnectStringName;
            config.ConnectionStrings.ConnectionStrings.Remove(name);
            config.ConnectionStrings.ConnectionStrings.Add(new ConnectionStringSettings(name, connectionString, "System.Data.EntityClient"));
        }

        static void SetAppSetting(Configuration config, string key, string value)
        {
            config.AppSettings.Settings.Remove(key);
            config.AppSettings.Settings.Add(key, value);
        }

        /// <summary>Runs sc.exe (service control manager tool); throws with its output on a non-zero exit code.</summary>
        static void Sc(string arguments)
        {
            // Standard output is read to the end before WaitForExit, so a full pipe cannot block
            // the process. Only the subcommand, such as "create", goes into the exception text,
            // keeping the account password in the arguments out of it.
            using (var sc = Process.Start(new ProcessStartInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "sc.exe"), arguments)
            {
                CreateNoWindow = true,
                UseShellExecute = false,
                RedirectStandardOutput = true
            }))
            {
                var output = sc.StandardOutput.ReadToEnd();
                sc.WaitForExit();
                if (sc.ExitCode != 0)
                    throw new Exception("sc " + arguments.Split(' ')[0] + " failed: " + output);
            }
        }
    }
}
