/*
 * Install copies the admin client into DestinationDir and rewrites its WCF client endpoints in the
 * exe configuration to point at Server. When CertificateName is set, it also sets each endpoint's
 * DNS identity to that name, to match the certificate. Only the host of each endpoint changes;
 * scheme, port and path stay as shipped. It then creates the requested desktop, Start menu and web
 * shortcuts. Failures throw; Install otherwise returns true.
 */
using System;
using System.Configuration;
using System.IO;
using System.ServiceModel.Configuration;
using Library;

namespace Installer.Installers
{
    /// <summary>
    /// Client step: copies the admin client, points its service endpoints at this server and creates the shortcuts.
    /// </summary>
    class ClientInstaller
    {
        readonly IInstallerMain _main;

        public ClientInstaller(IInstallerMain main)
        {
            _main = main;
        }

        public bool Installed { get; private set; }

        public string Server { get; set; }
        public string DestinationDir { get; set; }
        public string SourceDir { get; set; }
        public string CertificateName { get; set; }
        public bool DesktopShortcut { get; set; }
        public bool WebDesktopShortcut { get; set; }
        public bool StartShortcut { get; set; }
        public string IISVirtualPath { get; set; }

        string ClientPath => Path.Combine(DestinationDir, Properties.Resources.ClientFileName);

        public bool Install()
        {
            _main.StartAction("Copying client to " + DestinationDir + "...");
            CSDirectoriesFiles.CopyAll(SourceDir, DestinationDir, true);
            _main.EndAction("ok");

            _main.StartAction("Configuring client...");
            var config = ConfigurationManager.OpenExeConfiguration(ClientPath);
            var client = ServiceModelSectionGroup.GetSectionGroup(config)?.Client;
            if (client != null)
                foreach (ChannelEndpointElement endpoint in client.Endpoints)
                {
                    if (endpoint.Address == null)
                        continue;
                    endpoint.Address = new UriBuilder(endpoint.Address) { Host = Server }.Uri;
                    if (!string.IsNullOrEmpty(CertificateName))
                        endpoint.Identity.Dns.Value = CertificateName;
                }
            config.Save();
            _main.EndAction("ok");

            // The shortcut name is the client's file name without its extension.
            var name = Path.GetFileNameWithoutExtension(Properties.Resources.ClientFileName);
            if (DesktopShortcut)
                CreateShortcut(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory), name + ".lnk"));
            if (StartShortcut)
            {
                // The program group folder is created if missing; CreateDirectory does nothing
                // when it already exists.
                var programs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonPrograms), "CSBeHere");
                Directory.CreateDirectory(programs);
                CreateShortcut(Path.Combine(programs, name + ".lnk"));
            }
            if (WebDesktopShortcut && !string.IsNullOrEmpty(IISVirtualPath))
                File.WriteAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory), "CSBeHere web.url"),
                    "[InternetShortcut]\r\nURL=http://" + Server + "/" + IISVirtualPath.TrimStart('/') + "\r\n");

            Installed = true;
            return true;
        }

        /// <summary>A shell link to the client (Windows Script Host's shell object).</summary>
        void CreateShortcut(string linkPath)
        {
            _main.StartAction("Shortcut " + linkPath + "...");
            // The COM shell object is used late-bound through dynamic, so no interop assembly is
            // referenced.
            dynamic shell = Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell"));
            var link = shell.CreateShortcut(linkPath);
            link.TargetPath = ClientPath;
            link.WorkingDirectory = DestinationDir;
            link.Save();
            _main.EndAction("ok");
        }
    }
}
