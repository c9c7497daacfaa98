using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Csbehere.Utils
{
    /// <summary>
    /// Marks a module view as the one that shows items of ItemType (and of types derived from it, such as proxies).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class ItemShowerAttribute : Attribute
    {
        public ItemShowerAttribute(Type itemType)
        {
            ItemType = itemType;
        }

        public Type ItemType { get; }

        private static readonly Dictionary<Type, Type> found = new Dictionary<Type, Type>();

        /// <summary>
        /// The view, among the loaded assemblies, that shows items of the given type: the one for the type itself, else
        /// the one for its nearest base type; null when there is none.
        /// </summary>
        public static Type FindItemShower(Type itemType)
        {
            lock (found)
            {
                if (found.TryGetValue(itemType, out var shower)) return shower;
                var showers = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(LoadableTypes)
                    .SelectMany(t => t.GetCustomAttributes<ItemShowerAttribute>(false).Select(a => (view: t, a.ItemType))).ToList();
                for (var t = itemType; t != null && shower == null; t = t.BaseType)
                    shower = showers.Where(s => s.ItemType == t).Select(s => s.view).FirstOrDefault();
                return found[itemType] = shower;
            }
        }

        private static IEnumerable<Type> LoadableTypes(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }
    }
}
