/*
 * Updates an installed client or Windows service into a new directory: binaries are replaced
 * through BinariesUpdater, the currently installed .config file is copied over the one in the new
 * directory, and that copy is patched in place. For the client the patch ensures an assembly
 * binding redirect for Newtonsoft.Json; for the service it is done by CsBeHereSrvConfigUpdater,
 * which can also call for an HTTP URL reservation. NewPath and the state fields are set only after
 * these steps complete.
 */
using System;
using System.IO;
using AlteRio;
using System.Xml;
using System.Threading;
using Library;
using csbehereupd;
using System.Security.AccessControl;
using System.ServiceProcess;

namespace CsbehereUpdater
{
    public static class ConfigUpdater
    {
        /// <summary>
        /// Three cases: with no runtime element, a whole runtime/assemblyBinding block holding the
        /// node is appended to the configuration root; with runtime but no assemblyBinding, that
        /// block is appended to runtime; otherwise the node is appended only if no
        /// dependentAssembly already names assemblyname. An existing entry is left as it is, so its
        /// redirect versions are not changed here. Requires a /configuration root element.
        /// </summary>
        public static void EnsureAssemblyBinding(XmlDocument configdoc, string assemblyname, string dependentassemblynode)
        {
            var conf = configdoc.SelectSingleNode("/configuration");
            var runtime = conf.SelectSingleNode("runtime");
            if (runtime == null)
            {
                conf.InnerXml += @"
	<runtime>
		<assemblyBinding xmlns=""urn:schemas-microsoft-com:asm.v1"">
" + dependentassemblynode + @"
		</assemblyBinding>
	</runtime>";
                return;
            }

            var nsmgr = new XmlNamespaceManager(configdoc.NameTable);
            nsmgr.AddNamespace("ns", "urn:schemas-microsoft-com:asm.v1");
            // assemblyBinding lives in the asm.v1 namespace, so an unprefixed XPath would not
            // match it.
            var assemblyBinding = runtime.SelectSingleNode("ns:assemblyBinding", nsmgr);
            if (assemblyBinding == null)
            {
                runtime.InnerXml += @"
		<assemblyBinding xmlns=""urn:schemas-microsoft-com:asm.v1"">
" + dependentassemblynode + @"
		</assemblyBinding>";
                return;
            }

            bool found = false;
            foreach (XmlNode i in assemblyBinding)
            {
                if (i.Name == "dependentAssembly")
                {
                    foreach (XmlNode j in i)
                    {
                        if (j.Name == "assemblyIdentity" && j.Attributes["name"].Value == assemblyname)
                        {
                            found = true;
                        }
                    }
                }
            }
            if (!found)
                assemblyBinding.InnerXml += dependentassemblynode + Environment.NewLine;

        }

    }

    static class CsBeHereClientConfigUpdater
    {
        public static void Update(string newconfigfile)
        {
            var configdoc = new XmlDocument();
            configdoc.Load(newconfigfile);
            ConfigUpdater.EnsureAssemblyBinding(configdoc, "Newtonsoft.Json", @"			
            <dependentAssembly>
				<assemblyIdentity name=""Newtonsoft.Json"" publicKeyToken=""30ad4fe6b2a6aeed"" culture=""neutral"" />
				<bindingRedirect oldVersion=""0.0.0.0-12.0.0.0"" newVersion=""12.0.0.0"" />
			</dependentAssembly>");

            // Saved over the same file it was loaded from.
            configdoc.Save(newconfigfile);
        }
    }

    public static class ClientInfo
    {
        /// <summary>
        /// Order matters: binaries first, then the installed config is copied into path with
        /// overwrite, so current settings replace any config there, then the copy is patched. An
        /// UnauthorizedAccessException from any step is rethrown as a general Exception naming the
        /// client's directory; NewPath and UpdateState are reached only if nothing threw.
        /// </summary>
        public static void Update(this CsBeHereClientInfo clientinfo, string path,StringWriter _log)
        {
            try
            {
                BinariesUpdater.UpdateClient(path, _log);

                //config
                _log.WriteLine("overwritting " + path + Path.GetFileName(clientinfo.ExecutablePath + ".config") + " with " + clientinfo.ExecutablePath + ".config");
                var newconfig = Path.Combine(path, Path.GetFileName(clientinfo.ExecutablePath + ".config"));
                File.Copy(clientinfo.ExecutablePath + ".config", newconfig, true);

                //config update
                _log.WriteLine("checking contents of " + newconfig);
                CsBeHereClientConfigUpdater.Update(newconfig);
            }
            catch (UnauthorizedAccessException e)
            {
                throw new Exception("Nepodařilo se získat přístup k souborům klienta " + Path.GetDirectoryName(clientinfo.ExecutablePath) + ", ukončete všechny jeho instance a zkuste znovu.", e);
            }
            clientinfo.NewPath = path;
            clientinfo.UpdateState();
        }
    }

    public class ServiceInfo : CsBeHereServiceInfo
    {
        public void Update(string path, StringWriter log)
        {
            // Up to five attempts; each false result from UpdateService is followed by a
            // one-second wait, so about five seconds pass before giving up.
            for (int i = 0; i < 5; i++)
            {
                if (BinariesUpdater.UpdateService(path, log))
                {

                    //config
                    var servconconfig = ExecutablePath + ".config";
                    var newconfig = Path.Combine(path, Path.GetFileName(servconconfig));


                    log.WriteLine("overwritting " + newconfig + " with " + servconconfig);
                    File.Copy(servconconfig, newconfig, true);


                    //config update
                    log.WriteLine("checking contents of " + newconfig);
                    CsBeHereSrvConfigUpdater.Update(newconfig, out var thirdpartyaccessadded);
                    if (thirdpartyaccessadded)
                    {
                        log.WriteLine("reserving http://+:43538/");
                        // Both inner failures are logged and rethrown only into the empty outer
                        // catch, so a failed reservation never stops the update; the log just
                        // warns that the service may not start.
                        try
                        {
                            string reservedfor;
                            try
                            {
                                reservedfor = CSNETSH.GetHttpUrlAclUser("https://+:43533/");
                            }
                            catch (Exception e)
                            {
                                log.WriteLine("http://+43538/ reservation failed: " + e.Message + " - could not find the right user. The service probably won't start!");
                                throw;
                            }
                            try
                            {
                                CSNETSH.SetHttpUrlAcl("http://+:43538/", reservedfor);
                            }
                            catch (Exception e)
                            {
                                log.WriteLine("http://+43538/ reservation to " + reservedfor + " failed: " + e.Message + " - the service probably won't start!");
                                throw;
                            }
                        }
                        catch { }
                    }
                    // The service's state after the update is not read here, so State and Version
                    // get placeholder values.
                    this.State = "?";
                    Version = "just updated";
                    NewPath = path;
                    return;
                }
                Thread.Sleep(1000);
            }
            // Thrown after all five attempts returned false.
            throw new Exception("Služba včas neodpověděla na signál ukončení, zastavte službu a zkuste znovu.");
        }
    }

    
}
