/*
 * Checks the updaters that edit service and client .config files in place. Each test writes XML
 * text to a temp file named by a GUID, runs an updater on it, reloads the file with XmlDocument
 * and counts nodes by XPath, then deletes the file in finally. The service updater must add the
 * third-party access service with its behaviours, bindings, extension and Newtonsoft.Json
 * identity, and report through its out flag whether it added the service. A second run must add
 * nothing. The client updater must leave exactly one Newtonsoft.Json redirect, whatever runtime
 * section the file started with.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using AlteRio;
using CsbehereUpdater;
using Xunit;

namespace CSBeHere.Tests.Tools
{
    public class UpdaterConfigTests
    {
        /// <summary>
        /// A minimal service config that has the CSBeHereAccess service, one behaviour and an
        /// unrelated binding, but no ThirdPartyAccess service.
        /// </summary>
        const string ServiceConfig = @"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <system.serviceModel>
    <behaviors>
      <serviceBehaviors>
        <behavior name=""csbeheresrv.CSBeHereAccessBehavior""><serviceDebug includeExceptionDetailInFaults=""false""/></behavior>
      </serviceBehaviors>
    </behaviors>
    <bindings><basicHttpBinding><binding name=""Other""/></basicHttpBinding></bindings>
    <services>
      <service name=""csbeheresrv.CSBeHereAccess""><endpoint address="""" binding=""netTcpBinding"" contract=""csbeheresrv.ICSBeHereAccess""/></service>
    </services>
  </system.serviceModel>
</configuration>";

        static string WriteTemp(string content)
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(path, content);
            return path;
        }

        /// <summary>
        /// Binds the prefix ns to the assembly-binding namespace, because XPath can match
        /// assemblyBinding and its children only through a prefix; elements outside that namespace
        /// are matched without one.
        /// </summary>
        static int Count(XmlDocument doc, string xpath)
        {
            var ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("ns", "urn:schemas-microsoft-com:asm.v1");
            return doc.SelectNodes(xpath, ns).Count;
        }

        [Fact]
        public void ServiceConfig_AddsThirdPartyAccessOnce()
        {
            var path = WriteTemp(ServiceConfig);
            try
            {
                CsBeHereSrvConfigUpdater.Update(path, out var added);
                Assert.True(added);
                // On the second run the service already exists, so the flag must be false.
                CsBeHereSrvConfigUpdater.Update(path, out var addedAgain);
                Assert.False(addedAgain);

                var doc = new XmlDocument();
                doc.Load(path);
                const string sm = "/configuration/system.serviceModel/";
                // Counts of exactly one after two runs show that no section was duplicated.
                Assert.Equal(1, Count(doc, sm + "services/service[@name='csbeheresrv.ThirdPartyAccess']"));
                Assert.Equal("http://localhost:43538/csbeheresrv/ThirdPartyAccess/",
                    doc.SelectSingleNode(sm + "services/service[@name='csbeheresrv.ThirdPartyAccess']/host/baseAddresses/add/@baseAddress").Value);
                Assert.Equal(1, Count(doc, sm + "services/service[@name='csbeheresrv.CSBeHereAccess']"));
                Assert.Equal(1, Count(doc, sm + "behaviors/serviceBehaviors/behavior[@name='csbeheresrv.ThirdPartyAccessBehavior']/serviceAuthorization"));
                Assert.Equal(1, Count(doc, sm + "extensions/behaviorExtensions/add[@name='jsonErrorBehavior']"));
                Assert.Equal(1, Count(doc, sm + "behaviors/endpointBehaviors/behavior[@name='web']"));
                Assert.Equal(1, Count(doc, sm + "bindings/basicHttpBinding/binding[@name='BasicHttpBinding_ThirdParty']"));
                Assert.Equal(1, Count(doc, "/configuration/runtime/ns:assemblyBinding/ns:dependentAssembly/ns:assemblyIdentity[@name='Newtonsoft.Json']"));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ServiceConfig_CommentInTheThirdPartyServiceIsSkipped()
        {
            // Inserts a ThirdPartyAccess service in advance whose first child is a comment, placed
            // before the JSON endpoint.
            var path = WriteTemp(ServiceConfig.Replace("</services>",
                @"<service name=""csbeheresrv.ThirdPartyAccess""><!-- REST --><endpoint address=""json"" binding=""webHttpBinding"" contract=""csbeheresrv.IThirdPartyJSONAccess""/></service></services>"));
            try
            {
                CsBeHereSrvConfigUpdater.Update(path, out var added);
                // The service already exists, so nothing counts as added, yet the json endpoint
                // must still get behaviorConfiguration corsandjsonformat; the comment node must be
                // passed over rather than taken for the endpoint.
                Assert.False(added);

                var doc = new XmlDocument();
                doc.Load(path);
                var json = doc.SelectNodes("/configuration/system.serviceModel/services/service[@name='csbeheresrv.ThirdPartyAccess']/endpoint[@address='json']");
                Assert.Equal(1, json.Count);
                Assert.Equal("corsandjsonformat", ((XmlElement)json[0]).GetAttribute("behaviorConfiguration"));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void WebApp_BuiltPelriDorIsKnownAtTheClientsVersion()
        {
            // As the updater's window takes the version from the package's client.
            var client = FileVersionInfo.GetVersionInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Csbehere.exe"));
            // ClientVersion is static, so finally resets it to empty to keep it from leaking into
            // other tests.
            CsBeHereClientInfo.ClientVersion = client.ProductVersion;
            try
            {
                // Points at the built web app; its State must be the client's version followed by
                // " (aktuální)", its path must be valid and it must not need an update.
                var web = new WebAttendanceAppInfo("Default Web Site", "/csbehere") { ExecutablePath = Web.HostTests.AppDir() };

                Assert.Equal(client.ProductVersion + " (aktuální)", web.State);
                Assert.True(web.IsPathValid);
                Assert.False(web.ToBeUpdated);
            }
            finally
            {
                CsBeHereClientInfo.ClientVersion = "";
            }
        }

        /// <summary>
        /// Four starting points: no runtime section, an empty runtime, a runtime holding only an
        /// EntityFramework identity, and a runtime that already has the redirect.
        /// </summary>
        [Theory]
        [InlineData(@"<configuration><startup/></configuration>")]
        [InlineData(@"<configuration><runtime/></configuration>")]
        [InlineData(@"<configuration><runtime><assemblyBinding xmlns=""urn:schemas-microsoft-com:asm.v1""><dependentAssembly><assemblyIdentity name=""EntityFramework"" publicKeyToken=""b77a5c561934e089""/></dependentAssembly></assemblyBinding></runtime></configuration>")]
        [InlineData(@"<configuration><runtime><assemblyBinding xmlns=""urn:schemas-microsoft-com:asm.v1""><dependentAssembly><assemblyIdentity name=""Newtonsoft.Json"" publicKeyToken=""30ad4fe6b2a6aeed""/><bindingRedirect oldVersion=""0.0.0.0-12.0.0.0"" newVersion=""12.0.0.0""/></dependentAssembly></assemblyBinding></runtime></configuration>")]
        public void ClientConfig_GetsOneNewtonsoftRedirect(string config)
        {
            var path = WriteTemp(config);
            try
            {
                // Running the updater twice also proves that a repeated run adds no second
                // redirect.
                CsBeHereClientConfigUpdater.Update(path);
                CsBeHereClientConfigUpdater.Update(path);

                var doc = new XmlDocument();
                doc.Load(path);
                Assert.Equal(1, Count(doc, "/configuration/runtime/ns:assemblyBinding/ns:dependentAssembly[ns:assemblyIdentity/@name='Newtonsoft.Json']/ns:bindingRedirect[@newVersion='12.0.0.0']"));
                // Only the EntityFramework case keeps a second dependentAssembly; in the other
                // three cases the Newtonsoft.Json entry is the only one.
                Assert.Equal(config.Contains("EntityFramework") ? 2 : 1, Count(doc, "/configuration/runtime/ns:assemblyBinding/ns:dependentAssembly"));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
