/*
 * Finds installed services through WMI and exposes them for selection. FindServices scans every
 * Win32_Service and keeps those whose executable path ends in csbeheresrv.exe. For each match it
 * reads the configuration and database version and builds a T. Afterwards it raises a change for
 * Services and selects the first service, or null if none was found.
 */
using Lantavex.Base;
using csbehereupd;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Windows;

namespace AlteRio
{
    public class ServiceListVM<T> : VMBase where T : CsBeHereServiceInfo, new()
    {
        private const string SRV_EXECUTABLE_NAME = "csbeheresrv.exe";
        private T _selectedService;
        private List<T> _services;
        public T SelectedService
        {
            get => _selectedService;
            set => SetProperty(ref _selectedService, value);
        }
        public List<T> Services
        {
            get => _services;
            private set => SetProperty(ref _services, value);
        }

        public void FindServices()
        {
            using var scope = new ManagementClass("Win32_Service");
            using var instances = scope.GetInstances();
            Services = new List<T>();
            foreach (ManagementObject o in instances)
            {
                // PathName may be quoted, so the quotes are trimmed before the suffix test. That
                // test is case-sensitive, so a path ending in "CsBeHereSrv.exe" is skipped.
                var execPath = o.GetPropertyValue("PathName")?.ToString()?.Trim('"');
                if (execPath != null && execPath.EndsWith(SRV_EXECUTABLE_NAME))
                {
                    try
                    {
                        var cfg = new ServiceConfiguration(execPath);
                        int? dbVersion = null;
                        try
                        {
                            // Any failure here, such as an unreachable database, leaves DBVersion
                            // null instead of dropping the service.
                            dbVersion = DBUpdater.GetDBVersion(CsBeHereServiceInfo.MakeUpdaterConnectionString(cfg.ProviderConnectionString));
                        }
                        catch { }
                        Services.Add(new T
                        {
                            ExecutablePath = execPath,
                            FullName = (string)o.GetPropertyValue("Name"),
                            ServiceStatus = (string)o.GetPropertyValue("State"),
                            ServiceUser = (string)o.GetPropertyValue("StartName"),
                            ProviderConnectionString = cfg.ProviderConnectionString,
                            ServiceReference = o,
                            DBVersion = dbVersion,
                            ClientConfig = cfg.ClientsString,
                            WebAppConfig = cfg.WebAppsString
                        });
                    }
                    catch (Exception x)
                    {
                        // A failure while reading one service is shown and traced, and the scan
                        // moves on to the next instance.
                        MessageBox.Show(x.Message);
                        Trace.WriteLine(x.ToString());
                    }
                }
            }
            // Services was assigned while still empty, so bindings are told again once it has been
            // filled.
            RaisePropertyChanged(nameof(Services));
            SelectedService = Services.FirstOrDefault();
        }
    }
}
