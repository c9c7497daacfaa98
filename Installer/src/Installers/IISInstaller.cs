using System;
using System.Configuration;
using System.IO;
using System.Linq;

namespace Installer.Installers
{
    /// <summary>
    /// Web step: enables IIS, copies the web app, sets up its pool and application in the default web site, writes its
    /// connection string and report server address, and registers the web app in the service's configuration.
    /// </summary>
    class IISInstaller
    {
        const string WebSite = "Default Web Site";
        readonly IInstallerMain _main;

        public IISInstaller(IInstallerMain main)
        {
            _main = main;
        }

        public bool Installed { get; private set; }

        public string PhysicalAppPath { get; set; }
        public string ServiceExePath { get; set; }
        public string DatabaseName { get; set; }
        public string PoolName { get; set; }
        public int Port { get; set; }
        public string ReportServerUrl { get; set; }
        public string ServerName { get; set; }
        public string UserName { get; set; }
        public string UserPasswd { get; set; }
        public string VirtualAppPath { get; set; }

        public bool Install()
        {
            _main.StartAction("Enabling IIS...");
            var error = CSIIS.EnableIIS();
            if (error != null)
            {
                _main.EndAction("failed");
                _main.UpdateProgress(error);
                return false;
            }
            _main.EndAction("ok");

            _main.StartAction("Copying web application to " + PhysicalAppPath + "...");
            CSDirectoriesFiles.CopyAll(Properties.Resources.IISAppFolder, PhysicalAppPath, true);
            _main.EndAction("ok");

            _main.StartAction("Application pool " + PoolName + "...");
            CSIIS.CreateApplicationPool(PoolName);
            _main.EndAction("ok");

            _main.StartAction("Web application " + VirtualAppPath + "...");
            if (!CSIIS.ExistsSite(WebSite))
                CSIIS.CreateSite(WebSite, Environment.ExpandEnvironmentVariables(@"%SystemDrive%\inetpub\wwwroot"), Port, false);
            if (CSIIS.HasApplication(WebSite, VirtualAppPath))
                CSIIS.UpdateApplication(WebSite, VirtualAppPath, PhysicalAppPath, PoolName);
            else
                CSIIS.CreateApplication(WebSite, VirtualAppPath, PhysicalAppPath, PoolName);
            _main.EndAction("ok");

            _main.StartAction("Configuring web application...");
            SetConnectionString(PhysicalAppPath, CSServiceInstaller.EntityConnectionString(ServerName, DatabaseName, UserName, UserPasswd));
            if (!string.IsNullOrEmpty(ReportServerUrl))
                CSIIS.AddAppSettings(VirtualAppPath, "ReportServerUrl", ReportServerUrl);
            _main.EndAction("ok");

            // The updater finds the service's web apps in its appSetting WebApps ("site:path;...").
            _main.StartAction("Registering web application in service configuration...");
            var config = ConfigurationManager.OpenExeConfiguration(ServiceExePath);
            var entry = WebSite + ":" + VirtualAppPath;
            var webApps = config.AppSettings.Settings["WebApps"]?.Value;
            if (string.IsNullOrEmpty(webApps) || !webApps.Split(';').Contains(entry))
            {
                config.AppSettings.Settings.Remove("WebApps");
                config.AppSettings.Settings.Add("WebApps", string.IsNullOrEmpty(webApps) ? entry : webApps + ";" + entry);
                config.Save();
            }
            _main.EndAction("ok");

            Installed = true;
            return true;
        }

        /// <summary>
        /// Puts the database's connection string in place of the one the web app ships with: PelriDor holds it in
        /// Conns.config (Web.config's configSource), so adding a second one would be a duplicate.
        /// </summary>
        internal static void SetConnectionString(string physicalAppPath, string connectionString)
        {
            var config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = Path.Combine(physicalAppPath, "Web.config") }, ConfigurationUserLevel.None);
            CSServiceInstaller.SetConnectionString(config, connectionString);
            config.Save();
        }
    }
}
