using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace Lantavex.UI.Desktop
{
    /// <summary>
    /// Marks a view as a module of the shell: its id (the key of access rights and favourites), its place in the
    /// navigation tree (a path whose parts are separated by '/'), its caption and the access feature it needs.
    /// Parameters are the module's sub-items (control name to caption) that access rights can be set for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class ModuleInfoAttribute : Attribute
    {
        public ModuleInfoAttribute(string moduleid, string position, string tabTitle, string feature, Dictionary<string, string> parameters = null)
        {
            ModuleId = moduleid;
            Position = position;
            TabTitle = tabTitle;
            Feature = feature;
            Parameters = parameters;
        }

        public ModuleInfoAttribute(string name, string group, string description, string accessLevel)
            : this(name, group, description, accessLevel, null) { }

        /// <summary>
        /// For direct use as an attribute: the caption is the module id.
        /// </summary>
        public ModuleInfoAttribute(string moduleid, string position, string feature)
            : this(moduleid, position, moduleid, feature, null) { }

        public string ModuleId { get; }
        public string Position { get; }
        public string TabTitle { get; }
        public string Feature { get; }
        public Dictionary<string, string> Parameters { get; }

        /// <summary>
        /// A small element shown beside the caption (e.g. a count badge); null shows nothing.
        /// </summary>
        public virtual FrameworkElement SmallIcon => null;

        public event EventHandler SmallIconChanged;

        /// <summary>
        /// Tells the shell to fetch SmallIcon again.
        /// </summary>
        protected void RaiseSmallIconChanged() => SmallIconChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// The module attribute of a type, or null.
        /// </summary>
        internal static ModuleInfoAttribute Of(Type view) => view.GetCustomAttributes(typeof(ModuleInfoAttribute), false).Cast<ModuleInfoAttribute>().SingleOrDefault();

        /// <summary>
        /// The view types of an assembly that carry a module attribute, ordered by tree position, then caption.
        /// </summary>
        public static IEnumerable<Type> GetModulesInAssembly(Assembly assembly)
        {
            return assembly.GetTypes()
                .Select(t => (type: t, info: Of(t)))
                .Where(m => m.info != null)
                .OrderBy(m => m.info.Position, StringComparer.Ordinal)
                .ThenBy(m => m.info.TabTitle, StringComparer.CurrentCulture)
                .Select(m => m.type)
                .ToList();
        }
    }
}
