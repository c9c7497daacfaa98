/*
 * Supplies a plugin's WPF resource dictionary, loading it from Resources.xaml in the MivezoTheme
 * assembly on first access and caching it for later reads.
 */
using Csbehere.AddInInterfaces;
using System;
using System.Windows;

namespace MivezoTheme
{
    public class MivezoResources : IPluginResource
    {
        private ResourceDictionary _resources;
        public ResourceDictionary Resources
        {
            get
            {
                // Built only on the first read; every later read returns this same instance.
                if (_resources == null)
                {
                    _resources = new ResourceDictionary
                    {
                        Source = new Uri("/MivezoTheme;component/Resources.xaml", UriKind.RelativeOrAbsolute)
                    };
                }
                return _resources;
            }
        }
    }
}
