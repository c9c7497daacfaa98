// Stand-in for WPF's Application and ResourceDictionary where no WPF exists (Mono): the one application of the
// AppDomain and the resources it finds; no message loop, no windows, no XAML.
using System.Collections;
using System.Collections.ObjectModel;

namespace System.Windows
{
    public partial class Application
    {
        private ResourceDictionary resources;

        /// <summary>
        /// The first application created is the current one; an AppDomain holds one only.
        /// </summary>
        public Application()
        {
            if (Current != null) throw new InvalidOperationException("Cannot create more than one Application instance in the same AppDomain.");
            Current = this;
        }

        public static Application Current { get; private set; }

        public ResourceDictionary Resources
        {
            get => resources ?? (resources = new ResourceDictionary());
            set => resources = value;
        }

        public object TryFindResource(object resourceKey) => Resources.Find(resourceKey, out var value) ? value : null;

        public object FindResource(object resourceKey) =>
            Resources.Find(resourceKey, out var value) ? value : throw new ResourceReferenceKeyNotFoundException("'" + resourceKey + "' resource not found.", resourceKey);
    }

    public partial class ResourceDictionary
    {
        private readonly Hashtable entries = new Hashtable();

        public Collection<ResourceDictionary> MergedDictionaries { get; } = new Collection<ResourceDictionary>();

        public object this[object key]
        {
            get => Find(key, out var value) ? value : null;
            set => entries[key] = value;
        }

        /// <summary>
        /// Its own entries first, then the merged dictionaries, the last merged first.
        /// </summary>
        internal bool Find(object key, out object value)
        {
            if (entries.ContainsKey(key)) { value = entries[key]; return true; }
            for (var i = MergedDictionaries.Count - 1; i >= 0; i--)
                if (MergedDictionaries[i].Find(key, out value)) return true;
            value = null;
            return false;
        }
    }

    public partial class ResourceReferenceKeyNotFoundException : InvalidOperationException
    {
        public ResourceReferenceKeyNotFoundException(string message, object resourceKey) : base(message) { Key = resourceKey; }

        public object Key { get; }
    }
}
