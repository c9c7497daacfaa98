/*
 * Automates IIS setup on Windows. It enables IIS and ASP.NET through DISM, and on OS version 6.1
 * it also registers ASP.NET with aspnet_regiis. It adds entries to a web.config through
 * WebConfigurationManager and manages sites, application pools and applications through
 * Microsoft.Web.Administration. Each of those methods opens its own ServerManager, and its changes
 * take effect only when CommitChanges is called. Validation helpers check names against the
 * library's invalid-character lists and fall back to fixed lists if that call throws.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.DirectoryServices;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Configuration;

using Microsoft.Web.Administration;

    public static class CSIIS
    {
        /// <summary>
        /// Runs Dism.exe with no window and captures its standard output; returns true only when
        /// the exit code is 0.
        /// </summary>
        private static bool RunDism(string args, out string output)
        {
            var dismProcess = new Process()
            {
                StartInfo = new ProcessStartInfo()
                {
                    CreateNoWindow = true,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    Verb = "runas",
                    FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), Environment.Is64BitOperatingSystem ? "SysNative" : "System32", "Dism.exe"),
                    Arguments = args
                }
            };

            dismProcess.Start();
            // Output is read to the end before WaitForExit, so the child cannot block on a full
            // output pipe while this process waits for it.
            output = dismProcess.StandardOutput.ReadToEnd();
            dismProcess.WaitForExit();
            return dismProcess.ExitCode == 0;
        }

        /// <summary>
        /// Returns null on success; otherwise it returns the captured output of the first tool that
        /// failed, and later steps are skipped.
        /// </summary>
        public static string EnableIIS()
        {
            string output;
            if (!RunDism("/Online /Get-Features /Format:Table", out output))
            {
                return output;
            }

            // Keeps the table lines that mention IIS-ASPNET followed by digits and parses the
            // first digit run on each line. For example, lines with IIS-ASPNET and IIS-ASPNET45
            // yield [45], because plain IIS-ASPNET has no digits and does not match.
            var result = output.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList().Where(s => Regex.Match(s, @"IIS-ASPNET\d+").Success).Select(s => Int32.Parse(Regex.Match(s, @"\d+").Value)).ToList();
            // The highest number wins, for example 45 over 35. With no match maxVersion is null,
            // and concatenation then leaves the feature names IIS-NetFxExtensibility and
            // IIS-ASPNET without a suffix.
            var maxVersion = result.Any() ? result.Max().ToString() : null;
            // /All, which also enables parent features, is left out only on OS version 6.1.
            // /NoRestart stops DISM from rebooting, so a reboot, if required, is left to the
            // caller.
            if (!RunDism("/Online /Enable-Feature" + ((Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 1) ? string.Empty : " /All") + " /NoRestart /FeatureName:IIS-WebServerRole /FeatureName:IIS-WebServer /FeatureName:IIS-CommonHttpFeatures /FeatureName:IIS-HttpErrors /FeatureName:IIS-ApplicationDevelopment /FeatureName:IIS-Security /FeatureName:IIS-RequestFiltering /FeatureName:IIS-HealthAndDiagnostics /FeatureName:IIS-HttpLogging /FeatureName:IIS-Performance /FeatureName:IIS-WebServerManagementTools /FeatureName:IIS-StaticContent /FeatureName:IIS-DefaultDocument /FeatureName:IIS-DirectoryBrowsing /FeatureName:IIS-HttpCompressionStatic /FeatureName:IIS-ManagementConsole /FeatureName:IIS-ISAPIExtensions /FeatureName:IIS-ISAPIFilter /FeatureName:IIS-NetFxExtensibility" + maxVersion + " /FeatureName:IIS-ASPNET" + maxVersion, out output))
            {
                return output;
            }

            // On version 6.1 ASP.NET 4 must also be registered with IIS by running aspnet_regiis
            // -ir from the v4.0.30319 Framework folder.
            if (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 1)
            {
                var aspNetRegIisProcess = new Process()
                {
                    StartInfo = new ProcessStartInfo()
                    {
                        CreateNoWindow = true,
                        RedirectStandardInput = true,
                        RedirectStandardOutput = true,
                        UseShellExecute = false,
                        Verb = "runas",
                        FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "Microsoft.NET" + Path.DirectorySeparatorChar + "Framework" + Path.DirectorySeparatorChar + "v4.0.30319" + Path.DirectorySeparatorChar + "aspnet_regiis.exe"),
                        Arguments = "-ir"
                    }
                };

                aspNetRegIisProcess.Start();
                var result2 = aspNetRegIisProcess.StandardOutput.ReadToEnd();
                aspNetRegIisProcess.WaitForExit();
                if (aspNetRegIisProcess.ExitCode != 0)
                {
                    return result2;
                }
            }

            return null;
        }

        public static void AddAppSettings(string webConfigPath, string key, string value)
        {
            // Throws if the configuration has no appSettings section; otherwise it adds the pair
            // and saves it to the file.
            var config = WebConfigurationManager.OpenWebConfiguration(webConfigPath);
            var section = config.GetSection("appSettings") as AppSettingsSection;
            if (section == null)
                throw new Exception("Web.config in " + webConfigPath + " does not contain <appSettings> element");
            section.Settings.Add(new KeyValueConfigurationElement(key, value));
            config.Save();
        }

        public static void AddConnectionString(string webConfigPath, string connectionStringName, string connectionString, string connectionStringProvider)
        {
            var config = WebConfigurationManager.OpenWebConfiguration(webConfigPath);
            var section = config.GetSection("connectionStrings") as ConnectionStringsSection;
            if (section == null)
                throw new Exception("Web.config in " + webConfigPath + " does not contain <connectionStrings> element");
            // The new entry carries a name, a connection string and a provider name, and Save
            // persists it.
            section.ConnectionStrings.Add(new ConnectionStringSettings(connectionStringName, connectionString, connectionStringProvider));
            config.Save();
        }

        public static Application CreateApplication(string webSiteName, string virtualPath, string physicalPath, string appPoolName)
        {
            // Throws if the site is missing; otherwise it adds the application under virtualPath,
            // assigns the pool and commits.
            var serverManager = new ServerManager();
            var site = serverManager.Sites[webSiteName];
            if (site == null)
            {
                throw new Exception("Web site: " + webSiteName + " does not exist");
            }

            var application = site.Applications.Add(virtualPath, physicalPath);
            application.ApplicationPoolName = appPoolName;
            serverManager.CommitChanges();

            return application;
        }

        public static Application UpdateApplication(string webSiteName, string virtualPath, string physicalPath, string appPoolName)
        {
            var serverManager = new ServerManager();
            var site = serverManager.Sites[webSiteName];
            if (site == null)
            {
                throw new ArgumentException("Web site: " + webSiteName + " does not exist", "webSiteName");
            }

            // Both the site and the application must already exist, and each missing one raises an
            // ArgumentException that names the parameter at fault.
            var application = site.Applications[virtualPath];
            if (application == null)
            {
                throw new ArgumentException(string.Format("Application {0} does not exist",virtualPath), "virtualPath");
            }

            application.ApplicationPoolName = appPoolName;
            // The "/" virtual directory is the application's root, so changing its physical path
            // repoints the whole application.
            application.VirtualDirectories["/"].PhysicalPath = physicalPath;

            serverManager.CommitChanges();

            return application;
        }

        public static ApplicationPool CreateApplicationPool(string name)
        {
            var serverManager = new ServerManager();
            // An existing pool is returned untouched, so its runtime version and AutoStart are not
            // reset. Only a newly added pool gets v4.0 and a commit.
            var pool = serverManager.ApplicationPools[name];
            if (pool == null)
            {
                pool = serverManager.ApplicationPools.Add(name);
                pool.ManagedRuntimeVersion = "v4.0";
                pool.AutoStart = true;
                serverManager.CommitChanges();
            }

            return pool;
        }

        public static Site CreateSite(string name, string path, int port, bool overwrite)
        {
            var serverManager = new ServerManager();
            var site = serverManager.Sites[name];
            // An existing site is removed when overwrite is true, and the removal is committed
            // together with the new site in the single CommitChanges below.
            if (site != null)
            {
                if (overwrite)
                {
                    serverManager.Sites.Remove(site);
                }
                else
                {
                    throw new Exception("Web site: " + name + " already exists");
                }
            }

            // Creates the site with the given physical path and a binding on the given port, set
            // to start with the server.
            site = serverManager.Sites.Add(name, path, port);
            site.ServerAutoStart = true;
            serverManager.CommitChanges();

            return site;
        }

        public static bool ExistsSite(string name)
        {
            // An empty name is rejected as well as null.
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("Web site name cannot be null");

            // Looks the name up in the collection from a new ServerManager.
            return GetSites()[name] != null;
        }

        public static bool ExistsAppPool(string name)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("App pool name cannot be null");

            using (var serverManager = new ServerManager())
            {
                var appPool = serverManager.ApplicationPools[name];
                return appPool != null;
            }
        }

        public static SiteCollection GetSites()
        {
            var serverManager = new ServerManager();
            return serverManager.Sites;
        }

        public static bool HasApplication(string webSiteName, string applicationName)
        {
            // The using declaration disposes the ServerManager when the method returns; a missing
            // site yields false rather than an exception.
            using var serverManager = new ServerManager();

            var site = serverManager.Sites[webSiteName];
            if (site != null)
                return site.Applications[applicationName] != null;

            return false;
        }

        private static char[] InternalInvalidApplicationPathCharacters()
        {
            return ApplicationCollection.InvalidApplicationPathCharacters();
        }

        /// <summary>
        /// Returns the library's list when that call succeeds. If it throws, which the comment
        /// below ties to older IIS versions, any exception is swallowed and the fixed list is used.
        /// </summary>
        public static char[] InvalidApplicationPathCharacters()
        {
            char[] invalidApplicationPathCharacters;

            try
            {
                invalidApplicationPathCharacters = InternalInvalidApplicationPathCharacters();
                return invalidApplicationPathCharacters;
            }
            catch
            {
                invalidApplicationPathCharacters = null;
            }

            // return these for older versions of IIS.  Not the 
            // only characters that can't be used in paths, but 
            // the only ones managed code can check for.

            return "\\?;:@&=+$,|\"<>*".ToCharArray();
        }

        private static char[] InternalInvalidApplicationPoolNameCharacters()
        {
            return ApplicationPoolCollection.InvalidApplicationPoolNameCharacters();
        }

        /// <summary>
        /// Same fallback pattern as the application-path check; note that this fixed list includes
        /// '/', which the path list does not.
        /// </summary>
        public static char[] InvalidApplicationPoolNameCharacters()
        {

            try
            {
                return InternalInvalidApplicationPoolNameCharacters();
            }
            catch
            {
                return "\\/\"|<>:*?][+=;,@&".ToCharArray();

            }

        }

        /// <summary>
        /// Unlike the two methods above, there is no fallback here, so any exception from the
        /// library propagates.
        /// </summary>
        public static char[] InvalidSiteNameCharacters()
        {
            return SiteCollection.InvalidSiteNameCharacters();
        }

        public static bool IsAppPathValid(string virtualPath)
        {
            char[] invalidChars = InvalidApplicationPathCharacters();
            // True when no invalid character appears. For example "/shop" passes, while "/a?b"
            // fails because '?' is in the list; a null argument throws.
            return virtualPath.IndexOfAny(invalidChars) < 0;
        }

        public static bool IsAppPoolNameValid(string appPoolName)
        {
            char[] invalidChars = InvalidApplicationPoolNameCharacters();
            return appPoolName.IndexOfAny(invalidChars) < 0;
        }

        public static bool IsSiteNameValid(string siteName)
        {
            // Queries SiteCollection directly, so this check has no fallback list either.
            char[] invalidChars = SiteCollection.InvalidSiteNameCharacters();
            return siteName.IndexOfAny(invalidChars) < 0;
        }

    }
