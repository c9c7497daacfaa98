/*
 * Represents one IIS web application served by a service, identified by site name and virtual
 * path. The constructor resolves the physical folder and application pool through ServerManager;
 * both stay null if IIS cannot be read or the application is not found. State looks in the app's
 * bin folder for its main assembly and compares that assembly's version with the client target
 * version. Update runs the updater on a new folder, carries the connection strings over into a
 * Conns.config there and records the folder in NewPath. RecyclePool recycles the app's pool by
 * name.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;

namespace AlteRio
{
    public class WebAttendanceAppInfo : ProductInfo
    {
        public static string WebAppVersion = "";
        public static string AppProductNameOld = "WebAttendance";
        public static string AppProductNameNew = "PelriDor";
        public override string State
        {
            get
            {
                if (ExecutablePath == null)
                {
                    ToBeUpdated = true;
                    IsPathValid = false;
                    return "? (klient nenalezen)";
                }
                var exec = Path.Combine(ExecutablePath, "bin", "WebAttendance.dll");
                var execNew = Path.Combine(ExecutablePath, "bin", "PelriDor.dll");
                System.Diagnostics.FileVersionInfo v;
                // The newer assembly name is checked first, so a folder holding both files is
                // judged by PelriDor.dll. Only when neither file exists is the app marked as not
                // found and due for update.
                if (File.Exists(execNew))
                {
                    v = System.Diagnostics.FileVersionInfo.GetVersionInfo(execNew);
                    if (v.ProductName != AppProductNameNew)
                    {
                        ToBeUpdated = false;
                        IsPathValid = false;
                        return $"? (není webem CsBeHere)";
                    }

                }
                else if (File.Exists(exec))
                {
                    v = System.Diagnostics.FileVersionInfo.GetVersionInfo(exec);
                    if (v.ProductName != AppProductNameOld)
                    {
                        ToBeUpdated = false;
                        IsPathValid = false;
                        return $"? (není webem CsBeHere)";
                    }
                }
                else
                {
                    ToBeUpdated = true;
                    IsPathValid = false;
                    return "? (klient nenalezen)";
                }
                IsPathValid = true;
                Version = v.ProductVersion;
                if (v.ProductVersion == CsBeHereClientInfo.ClientVersion)
                {
                    ToBeUpdated = false;
                    return $"{v.ProductVersion} (aktuální)";
                }
                ToBeUpdated = true;
                return $"{v.ProductVersion}";
            }
        }
        public string WebSite { get; private set; }
        public string VirtualPath { get; private set; }
        public string PhysicalPath => ExecutablePath;
        public string AppPoolName { get; private set; }

        public WebAttendanceAppInfo(string webSite, string virtualPath)
        {
            WebSite = webSite;
            VirtualPath = virtualPath;
            // Creating ServerManager can fail, for example on a machine without IIS. The object
            // then keeps only site and path, and State reports it as not found because
            // ExecutablePath stays null.
            Microsoft.Web.Administration.ServerManager man;
            try
            {
                man = new Microsoft.Web.Administration.ServerManager();
            }
            catch
            {
                return;
            }
            using (man)
            {
                Microsoft.Web.Administration.Application app;
                try
                {
                    // SingleOrDefault throws if two sites or applications match. That is caught
                    // like any other lookup failure and leaves the paths unset.
                    var site = man.Sites.SingleOrDefault(s => s.Name == webSite);
                    app = site?.Applications.SingleOrDefault(application => application.Path == virtualPath);
                }
                catch
                {
                    return;
                }
                if (app != null)
                {
                    // Setting ExecutablePath raises a change for State, so bound views run the
                    // version check once the folder is known.
                    ExecutablePath = app.VirtualDirectories["/"].PhysicalPath;
                    AppPoolName = app.ApplicationPoolName;
                }
            }
        }
        public override string Type => "Web app";
        public void RecyclePool(StringWriter log)
        {
            log.WriteLine($"Recycling app pool \"{AppPoolName}\"");
            using (var man = new Microsoft.Web.Administration.ServerManager())
            {
                // Single needs exactly one pool with that name; otherwise it throws to the caller.
                man.ApplicationPools.Single(ap => ap.Name == AppPoolName).Recycle();
            }
        }
        /// <summary>
        /// path is the new deployment folder. Connection strings are copied from Conns.config when
        /// the current folder has one. Otherwise the connectionStrings section of Web.config, with
        /// its XML declaration, is saved as a standalone Conns.config in the new folder. Access
        /// errors are rethrown with a message naming the location.
        /// </summary>
        public void Update(string path, StringWriter log)
        {
            if (PhysicalPath == null)
                throw new Exception($"Nepodařilo se aktualizovat webovou aplikaci {VirtualPath}, nepodařilo se nalézt její fyzické umístění");
            try
            {
                csbehereupd.BinariesUpdater.UpdateWebApp(path, log);
                if (File.Exists(Path.Combine(PhysicalPath, "Conns.config")))
                {
                    log.WriteLine($"creating {Path.Combine(path, "Conns.config")} as copy of {Path.Combine(PhysicalPath, "Conns.config")}");
                    File.Copy(Path.Combine(PhysicalPath, "Conns.config"), Path.Combine(path, "Conns.config"), true);
                }
                else
                {
                    log.WriteLine($"creating {Path.Combine(path, "Conns.config")} as extracted part of {Path.Combine(PhysicalPath, "Web.config")}");
                    var doc = new XmlDocument();
                    doc.Load(Path.Combine(PhysicalPath, "Web.config"));
                    var connectionStrings = doc.SelectSingleNode("/configuration/connectionStrings");
                    var decl = doc.OfType<XmlDeclaration>().SingleOrDefault();
                    var doc2 = new XmlDocument();
                    if (decl != null) doc2.AppendChild(doc2.ImportNode(decl, true));
                    // Nodes from doc must be imported into doc2 before they can be appended; the
                    // declaration is appended first so it stays at the top.
                    doc2.AppendChild(doc2.ImportNode(connectionStrings, true));
                    doc2.Save(Path.Combine(path, "Conns.config"));
                }
            }
            catch (UnauthorizedAccessException e)
            {
                throw new Exception($"Nepodařilo se získat přístup k souborům webové aplikace {Path.GetDirectoryName(ExecutablePath)}.", e);
            }
            // The new folder goes into NewPath, while ExecutablePath still names the old location.
            NewPath = path;
            Version = "just updated";
            UpdateState();
        }
    }
}
