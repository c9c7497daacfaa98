using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using Csbehere.AddInInterfaces;
using MilaLio.Logging;

namespace Csbehere
{
    /// <summary>
    /// Loads the add-ins that the licence names: DLLs beside the exe. Their public IModuleOwner
    /// types give modules, their IPluginResource types give resources merged into the application.
    /// </summary>
    public static class AddInAccess
    {
        public class AddinInfo
        {
            public string Name { get; set; }
            public string Version { get; set; }
            public string Path { get; set; }
            public Assembly Assembly { get; set; }
        }

        public class Store
        {
            public List<AddinInfo> Addins { get; } = new List<AddinInfo>();
            public List<IModuleOwner> ModuleOwners { get; } = new List<IModuleOwner>();
            public List<IPluginResource> PluginResources { get; } = new List<IPluginResource>();
        }

        public static Store AddinStore { get; } = new Store();

        /// <summary>
        /// Loads the named add-ins from the exe folder and merges their resources into the
        /// application. A name whose DLL is missing is logged and skipped.
        /// </summary>
        public static void LoadAddins(IEnumerable<string> names)
        {
            foreach (var pr in Load(AppDomain.CurrentDomain.BaseDirectory, names).SelectMany(a => a.Item2))
                Application.Current.Resources.MergedDictionaries.Add(pr.Resources);
        }

        /// <summary>
        /// Loads each named DLL of the folder once and registers the module owners and plug-in
        /// resources it carries; returns the add-ins loaded now with their resources.
        /// </summary>
        public static List<(AddinInfo, List<IPluginResource>)> Load(string directory, IEnumerable<string> names)
        {
            var loaded = new List<(AddinInfo, List<IPluginResource>)>();
            foreach (var name in names ?? Enumerable.Empty<string>())
            {
                if (AddinStore.Addins.Any(a => a.Name == name)) continue;
                var path = System.IO.Path.Combine(directory, name + ".dll");
                if (!File.Exists(path))
                {
                    ExceptionLogging.LogHandledException(new FileNotFoundException("Add-in not found", path), false);
                    continue;
                }
                var asm = Assembly.LoadFrom(path);
                Type[] exported;
                try
                {
                    exported = asm.GetExportedTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    // The types that load still serve; the others are logged.
                    ExceptionLogging.LogHandledException(ex, false);
                    exported = ex.Types.Where(t => t != null && t.IsPublic).ToArray();
                }
                var resources = new List<IPluginResource>();
                foreach (var t in exported.Where(t => t.IsClass && !t.IsAbstract))
                {
                    try
                    {
                        if (typeof(IPluginResource).IsAssignableFrom(t)) resources.Add((IPluginResource)Activator.CreateInstance(t));
                        if (typeof(IModuleOwner).IsAssignableFrom(t)) AddinStore.ModuleOwners.Add((IModuleOwner)Activator.CreateInstance(t));
                    }
                    catch (TypeLoadException ex)
                    {
                        ExceptionLogging.LogHandledException(ex, false);
                    }
                }
                AddinStore.PluginResources.AddRange(resources);
                var info = new AddinInfo { Name = name, Version = asm.GetName().Version.ToString(), Path = path, Assembly = asm };
                AddinStore.Addins.Add(info);
                loaded.Add((info, resources));
            }
            return loaded;
        }
    }
}
