using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using ReportService2010;

namespace Library
{
    /// <summary>
    /// Report server (SSRS) helpers: name checks, the SOAP endpoint and reading report definitions on disk.
    /// </summary>
    public static class CSReportServer
    {
        /// <summary>
        /// Name and path checks of catalog items.
        /// </summary>
        public static class Utilities
        {
            /// <summary>Characters the report server rejects in an item name.</summary>
            public static char[] InvalidFileNameCharacters() => ";?:@&=+,$/\\*<>|\"".ToCharArray();

            /// <summary>Characters the report server rejects in a folder path ('/' separates its parts).</summary>
            public static char[] InvalidPathCharacters() => ";?:@&=+,$\\*<>|\"".ToCharArray();

            public static bool IsFileNameValid(string name) => name.IndexOfAny(InvalidFileNameCharacters()) < 0;

            public static bool IsPathValid(string path) => path.IndexOfAny(InvalidPathCharacters()) < 0;
        }

        /// <summary>
        /// The ReportService2010 endpoint of a report server, e.g. http://localhost/reportserver, reached with the current Windows credentials.
        /// </summary>
        public class ReportServer2010 : IDisposable
        {
            public ReportingService2010 Service { get; }

            public ReportServer2010(Uri reportServer)
            {
                Service = new ReportingService2010
                {
                    Url = reportServer.ToString().TrimEnd('/') + "/ReportService2010.asmx",
                    Credentials = CredentialCache.DefaultCredentials
                };
            }

            /// <summary>Lists the root folder; throws when the server does not answer or refuses the user.</summary>
            public void TestConnect()
            {
                Service.ListChildren("/", false);
            }

            /// <summary>Creates each missing folder of the path ("/A/B").</summary>
            public void EnsureFolder(string path)
            {
                var parent = "/";
                foreach (var part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var full = (parent == "/" ? "" : parent) + "/" + part;
                    if (Service.GetItemType(full) == "Unknown")
                        Service.CreateFolder(part, parent, null);
                    parent = full;
                }
            }

            public void Dispose() => Service.Dispose();
        }

        /// <summary>
        /// Report definitions (.rdl) on disk.
        /// </summary>
        public static class Local
        {
            /// <summary>
            /// Names of the shared data sources the report refers to (DataSource/DataSourceReference), whatever the RDL schema version.
            /// </summary>
            public static List<string> GetSharedDataSources(string rdlPath)
            {
                return XDocument.Load(rdlPath).Descendants()
                    .Where(e => e.Name.LocalName == "DataSourceReference" && e.Parent?.Name.LocalName == "DataSource")
                    .Select(e => e.Value.Trim())
                    .Where(v => v.Length > 0)
                    .Distinct()
                    .ToList();
            }

            /// <summary>
            /// Names of the report's data sources (DataSource/@Name) that refer to a shared data source.
            /// </summary>
            public static List<string> GetSharedDataSourceNames(string rdlPath)
            {
                return XDocument.Load(rdlPath).Descendants()
                    .Where(e => e.Name.LocalName == "DataSource" && e.Elements().Any(c => c.Name.LocalName == "DataSourceReference"))
                    .Select(e => (string)e.Attribute("Name"))
                    .ToList();
            }
        }
    }
}
