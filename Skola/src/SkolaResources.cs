/*
 * Builds, on first access, a WPF ResourceDictionary holding the Skola.Labels strings for the
 * current UI culture, and at that moment also runs the data model localization.
 */
using System.Globalization;
using System.Windows;
using Csbehere.AddInInterfaces;

namespace Skola
{
    public class SkolaResources : IPluginResource
    {
        private ResourceDictionary _resources;

        public ResourceDictionary Resources
        {
            get
            {
                // The null check makes both the build and the localization run once per instance,
                // so the UI culture seen at the first read stays in effect.
                if (_resources == null)
                {
                    _resources = new ResourceDictionary();
                    // add resources declared in Labels
                    foreach (System.Collections.DictionaryEntry entry in Skola.Labels.ResourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true))
                        _resources.Add(entry.Key, entry.Value);

                    // localizace datového modelu
                    JalnoTro.Localization.LocalizeToMIVEZO();
                }
                return _resources;
            }
        }
    }
}
