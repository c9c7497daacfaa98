using System;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using Library;
using ReportService2010;

namespace Installer.Installers
{
    /// <summary>
    /// Reports step: creates the shared data source and uploads the chosen reports to the report server, each report's
    /// shared data source pointed at the new one, and gives the admin account and the web app's pool access to them.
    /// </summary>
    class ReportServerInstaller
    {
        readonly IInstallerMain _main;

        public ReportServerInstaller(IInstallerMain main)
        {
            _main = main;
        }

        public bool Installed { get; private set; }

        public string AdminName { get; set; }
        public DataSourceDefinition DataSourceDefinition { get; set; }
        public string DataSourceName { get; set; }
        public string DataSourcesPath { get; set; }
        public string IISAppPoolName { get; set; }
        public string ReportServerUrl { get; set; }
        public ItemCollection Reports { get; set; }
        public string ReportsPath { get; set; }
        public bool SetIIS { get; set; }
        /// <summary>Full path of the shared data source ("folder/name").</summary>
        public string SharedDataSource { get; set; }

        public bool Install()
        {
            using (var rs = new CSReportServer.ReportServer2010(new Uri(ReportServerUrl)))
            {
                _main.StartAction("Data source " + SharedDataSource + "...");
                rs.EnsureFolder(DataSourcesPath);
                rs.Service.CreateDataSource(DataSourceName, DataSourcesPath, true, DataSourceDefinition, null);
                _main.EndAction("ok");

                rs.EnsureFolder(ReportsPath);
                // Reports is the list box's item collection, so it is read on the thread that owns it.
                var reports = Reports.Dispatcher.Invoke(() => Reports.Cast<CheckedItem>().Where(i => i.IsChecked).Select(i => (ReportItem)i.Item).ToList());
                foreach (var report in reports)
                {
                    _main.StartAction("Report " + report.Name + "...");
                    rs.Service.CreateCatalogItem("Report", report.Name, ReportsPath, true, File.ReadAllBytes(report.FullName), null, out _);
                    var dataSources = CSReportServer.Local.GetSharedDataSourceNames(report.FullName)
                        .Select(n => new DataSource { Name = n, Item = new DataSourceReference { Reference = SharedDataSource } })
                        .ToArray();
                    if (dataSources.Length > 0)
                        rs.Service.SetItemDataSources(ReportsPath.TrimEnd('/') + "/" + report.Name, dataSources);
                    _main.EndAction("ok");
                }

                // The admin account manages the reports; the web app's pool identity may read them.
                _main.StartAction("Report permissions...");
                var policies = rs.Service.GetPolicies(ReportsPath, out _).ToList();
                void grant(string user, string role)
                {
                    if (!policies.Any(p => string.Equals(p.GroupUserName, user, StringComparison.OrdinalIgnoreCase)))
                        policies.Add(new Policy { GroupUserName = user, Roles = new[] { new Role { Name = role } } });
                }
                grant(Environment.MachineName + "\\" + AdminName, "Content Manager");
                if (SetIIS)
                    grant(@"IIS AppPool\" + IISAppPoolName, "Browser");
                rs.Service.SetPolicies(ReportsPath, policies.ToArray());
                _main.EndAction("ok");
            }

            Installed = true;
            return true;
        }
    }
}
