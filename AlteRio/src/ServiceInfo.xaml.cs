/*
 * Handles the buttons of a panel bound to one CsBeHereServiceInfo. Adding a client executable from
 * a file dialog, or a web application picked in AppPickerDialog, appends it to the matching
 * semicolon-separated setting and writes the service's configuration file at once. The save
 * buttons just rewrite the current strings.
 */
using Microsoft.Win32;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace AlteRio
{
    public partial class ServiceInfo : UserControl
    {
        public ServiceInfo()
        {
            InitializeComponent();
        }
        private void Add_config_click(object sender, RoutedEventArgs e)
        {
            var service = DataContext as CsBeHereServiceInfo;
            var dlg = new OpenFileDialog();
            if (dlg.ShowDialog() == true)
            {
                // An exactly equal path already in the list is ignored; a null ClientConfig is
                // compared as an empty string.
                if ((service.ClientConfig ?? "").Split(';').Any(s => s == dlg.FileName))
                    return;
                // A separator is added only after existing text, so the result reads "a;b" and
                // never starts with ";".
                if (string.IsNullOrEmpty(service.ClientConfig))
                    service.ClientConfig = "";
                else
                    service.ClientConfig += ";";
                service.ClientConfig += dlg.FileName;
                service.WriteClientConfig();
            }
        }

        private void Save_config_click(object sender, RoutedEventArgs e)
        {
            if (DataContext is CsBeHereServiceInfo service)
                service.WriteClientConfig();
        }

        private void Add_web_config_click(object sender, RoutedEventArgs e)
        {
            var service = DataContext as CsBeHereServiceInfo;    
            var dlg = new AppPickerDialog();
            if (dlg.ShowDialog() == true && dlg.SelectedPath != null)
            {
                // Entries are stored as "Site:/virtual/path", the two-part form that WebAppConfig
                // parses back into site and path.
                var entry = dlg.SelectedApp.Site + ":" + dlg.SelectedPath;
                if ((service.WebAppConfig ?? "").Split(';').Any(s => s == entry))
                    return;
                if (string.IsNullOrEmpty(service.WebAppConfig))
                    service.WebAppConfig = "";
                else
                    service.WebAppConfig += ";";
                service.WebAppConfig += dlg.SelectedApp.Site + ":" + dlg.SelectedPath;
                service.WriteWebAppConfig();
            }
        }

        private void Save_web_config_click(object sender, RoutedEventArgs e)
        {
            if (DataContext is CsBeHereServiceInfo service)
                service.WriteWebAppConfig();
        }
    }
}
