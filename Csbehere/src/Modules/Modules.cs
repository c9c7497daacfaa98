using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Lantavex.UI.Desktop;

namespace Csbehere.Modules
{
    /// <summary>
    /// A module the client knows: its view type and the attribute that describes it.
    /// </summary>
    public class View
    {
        public readonly Type view;
        public readonly ModuleInfoAttribute ModuleInfo;

        public View(Type aview, ModuleInfoAttribute amoduleinfo)
        {
            view = aview;
            ModuleInfo = amoduleinfo;
        }

        public string Caption => ModuleInfo.TabTitle;
        public System.Windows.FrameworkElement SmallIcon => ModuleInfo.SmallIcon;
        public Dictionary<string, string> ModuleSubItems => ModuleInfo.Parameters;

        public event EventHandler SmallIconChanged
        {
            add { ModuleInfo.SmallIconChanged += value; }
            remove { ModuleInfo.SmallIconChanged -= value; }
        }
    }

    /// <summary>
    /// The module registry: every module of this client and of the loaded add-ins, by module name,
    /// and the checks that decide who may open them.
    /// </summary>
    public static class Modules
    {
        private static Dictionary<string, View> items;

        /// <summary>
        /// Built on first use, after the add-ins are loaded.
        /// </summary>
        public static Dictionary<string, View> Items => items ?? (items = Build(ModuleTypes()));

        /// <summary>
        /// Module views of this assembly and those that the add-ins' module owners contribute.
        /// </summary>
        internal static IEnumerable<Type> ModuleTypes() =>
            ModuleInfoAttribute.GetModulesInAssembly(typeof(Modules).Assembly)
            .Concat(AddInAccess.AddinStore.ModuleOwners.SelectMany(mo => mo.Modules));

        /// <summary>
        /// Each type must carry exactly one module attribute; a module name may occur only once.
        /// </summary>
        internal static Dictionary<string, View> Build(IEnumerable<Type> types) =>
            types.Distinct().Select(t => new View(t, InfoOf(t))).ToDictionary(v => v.ModuleInfo.ModuleId);

        internal static ModuleInfoAttribute InfoOf(Type view) =>
            view.GetCustomAttributes<ModuleInfoAttribute>().Single();

        /// <summary>
        /// The captions of the levels a role may grant for this module.
        /// </summary>
        public static Dictionary<short, string> AccessLevelNamesForView(Type view) =>
            AccessLevelNames.LevelsOf(InfoOf(view).Feature);

        /// <summary>
        /// The caption of a granted level of the module, or null for no access or an unknown module.
        /// </summary>
        public static string AccessLevelName(string module, short level) =>
            level != AccessLevelNames.None && Items.TryGetValue(module, out View v) && AccessLevelNames.LevelsOf(v.ModuleInfo.Feature).TryGetValue(level, out var name) ? name : null;

        /// <summary>
        /// A document that is no module (an item editor, a report) is opened from a module the person has
        /// already passed, so it has no check of its own.
        /// </summary>
        public static bool ModuleAccessible(Type view) => !IsModule(view) || ModuleAccess.HasAccess(InfoOf(view).ModuleId);

        /// <summary>
        /// The levels the logged-in person holds for the module (the super user holds full access);
        /// a document that is no module opens with full access.
        /// </summary>
        public static IEnumerable<short> AccessLevelsFor(Type view) => IsModule(view) ? ModuleAccess.AccessList(InfoOf(view).ModuleId) : new[] { AccessLevelNames.Full };

        private static bool IsModule(Type view) => view.IsDefined(typeof(ModuleInfoAttribute), true);

        /// <summary>
        /// A module whose view model does not tell levels apart opens with full rights, so the
        /// person must hold the full level for it.
        /// </summary>
        public static void EnsureNoSpecialAccessControl(Type view)
        {
            if (!AccessLevelsFor(view).Contains(AccessLevelNames.Full))
                throw new ApplicationException("Modul " + InfoOf(view).ModuleId + " lze otevřít jen s plným přístupem.");
        }
    }
}
