// Stand-in for Microsoft.Web.Administration (not served by any registry): reads and writes IIS's applicationHost.config; WAS/IIS itself is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
    /// <summary>
    /// The IIS configuration of this machine, read from applicationHost.config; CommitChanges writes it back.
    /// Without IIS the file is missing and the constructor throws.
    /// </summary>
    public sealed class ServerManager : IDisposable
    {
        readonly string _path;
        readonly XDocument _doc;

        public ServerManager()
            : this(Path.Combine(Environment.GetEnvironmentVariable("windir") ?? @"C:\Windows", "System32", "inetsrv", "config", "applicationHost.config"))
        {
        }

        public ServerManager(string applicationHostConfigurationPath)
        {
            _path = applicationHostConfigurationPath;
            if (!File.Exists(_path))
                throw new FileNotFoundException("IIS is not installed: configuration file not found", _path);
            _doc = XDocument.Load(_path);
            var host = Section(_doc.Root, "system.applicationHost");
            Sites = new SiteCollection(Section(host, "sites"));
            ApplicationPools = new ApplicationPoolCollection(Section(host, "applicationPools"));
        }

        internal static XElement Section(XElement parent, string name)
        {
            var e = parent.Element(name);
            if (e == null)
                parent.Add(e = new XElement(name));
            return e;
        }

        public SiteCollection Sites { get; }

        public ApplicationPoolCollection ApplicationPools { get; }

        public void CommitChanges() => _doc.Save(_path);

        /// <summary>
        /// Empty here, because this stub holds only an in-memory document; the real ServerManager
        /// releases its native configuration objects on dispose.
        /// </summary>
        public void Dispose() { }
    }

    /// <summary>Base of the collections: the child elements of one configuration element, found by name.</summary>
    public abstract class ConfigurationElementCollectionBase<T> : IEnumerable<T>
    {
        protected readonly XElement Element;
        readonly string _childName, _keyAttribute;
        readonly Func<XElement, T> _wrap;

        internal ConfigurationElementCollectionBase(XElement element, string childName, string keyAttribute, Func<XElement, T> wrap)
        {
            Element = element; _childName = childName; _keyAttribute = keyAttribute; _wrap = wrap;
        }

        public T this[string key]
        {
            get
            {
                var e = Element.Elements(_childName).FirstOrDefault(x => string.Equals((string)x.Attribute(_keyAttribute), key, StringComparison.OrdinalIgnoreCase));
                return e == null ? default(T) : _wrap(e);
            }
        }

        public int Count => Element.Elements(_childName).Count();

        protected T AddElement(XElement e) { Element.Add(e); return _wrap(e); }

        public IEnumerator<T> GetEnumerator() => Element.Elements(_childName).Select(_wrap).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class SiteCollection : ConfigurationElementCollectionBase<Site>
    {
        internal SiteCollection(XElement e) : base(e, "site", "name", x => new Site(x)) { }

        public static char[] InvalidSiteNameCharacters() => "\\/?;:@&=+$,|\"<>*".ToCharArray();

        /// <summary>
        /// This stub adds a second site of the same name without complaint, unlike the real
        /// collection, which rejects a duplicate name.
        /// </summary>
        public Site Add(string name, string physicalPath, int port)
        {
            var ids = Element.Elements("site").Select(s => (long?)s.Attribute("id") ?? 0);
            var site = AddElement(new XElement("site", new XAttribute("name", name), new XAttribute("id", ids.DefaultIfEmpty(0).Max() + 1),
                new XElement("bindings", new XElement("binding", new XAttribute("protocol", "http"), new XAttribute("bindingInformation", "*:" + port + ":")))));
            site.Applications.Add("/", physicalPath);
            return site;
        }

        public void Remove(Site site) => site.Element.Remove();
    }

    public sealed class Site
    {
        internal readonly XElement Element;

        internal Site(XElement e) { Element = e; Applications = new ApplicationCollection(e); }

        public string Name => (string)Element.Attribute("name");

        public ApplicationCollection Applications { get; }

        public bool ServerAutoStart
        {
            get => (bool?)Element.Attribute("serverAutoStart") ?? true;
            set => Element.SetAttributeValue("serverAutoStart", value ? "true" : "false");
        }
    }

    public sealed class ApplicationCollection : ConfigurationElementCollectionBase<Application>
    {
        internal ApplicationCollection(XElement e) : base(e, "application", "path", x => new Application(x)) { }

        public static char[] InvalidApplicationPathCharacters() => "\\?;:@&=+$,|\"<>*".ToCharArray();

        public Application Add(string path, string physicalPath)
        {
            return AddElement(new XElement("application", new XAttribute("path", path),
                new XElement("virtualDirectory", new XAttribute("path", "/"), new XAttribute("physicalPath", physicalPath))));
        }
    }

    public sealed class Application
    {
        readonly XElement _e;

        internal Application(XElement e) { _e = e; VirtualDirectories = new VirtualDirectoryCollection(e); }

        public string Path => (string)_e.Attribute("path");

        public string ApplicationPoolName
        {
            get => (string)_e.Attribute("applicationPool") ?? (string)_e.Parent?.Parent?.Element("applicationDefaults")?.Attribute("applicationPool");
            set => _e.SetAttributeValue("applicationPool", value);
        }

        public VirtualDirectoryCollection VirtualDirectories { get; }
    }

    public sealed class VirtualDirectoryCollection : ConfigurationElementCollectionBase<VirtualDirectory>
    {
        internal VirtualDirectoryCollection(XElement e) : base(e, "virtualDirectory", "path", x => new VirtualDirectory(x)) { }
    }

    public sealed class VirtualDirectory
    {
        readonly XElement _e;

        internal VirtualDirectory(XElement e) { _e = e; }

        public string Path => (string)_e.Attribute("path");

        public string PhysicalPath
        {
            get => Environment.ExpandEnvironmentVariables((string)_e.Attribute("physicalPath") ?? "");
            set => _e.SetAttributeValue("physicalPath", value);
        }
    }

    public sealed class ApplicationPoolCollection : ConfigurationElementCollectionBase<ApplicationPool>
    {
        internal ApplicationPoolCollection(XElement e) : base(e, "add", "name", x => new ApplicationPool(x)) { }

        public static char[] InvalidApplicationPoolNameCharacters() => "\\/\"|<>:*?][+=;,@&".ToCharArray();

        /// <summary>
        /// A duplicate pool name is added as a second entry in this stub, while the real collection
        /// rejects it.
        /// </summary>
        public ApplicationPool Add(string name) => AddElement(new XElement("add", new XAttribute("name", name)));
    }

    public sealed class ApplicationPool
    {
        readonly XElement _e;

        internal ApplicationPool(XElement e) { _e = e; }

        public string Name => (string)_e.Attribute("name");

        public string ManagedRuntimeVersion
        {
            get => (string)_e.Attribute("managedRuntimeVersion");
            set => _e.SetAttributeValue("managedRuntimeVersion", value);
        }

        public bool AutoStart
        {
            get => (bool?)_e.Attribute("autoStart") ?? true;
            set => _e.SetAttributeValue("autoStart", value ? "true" : "false");
        }

        /// <summary>Recycling needs the IIS worker process service, which this stand-in does not rebuild.</summary>
        public void Recycle()
        {
            throw new NotSupportedException("Recycling application pool " + Name + " needs the IIS process activation service");
        }
    }
}
