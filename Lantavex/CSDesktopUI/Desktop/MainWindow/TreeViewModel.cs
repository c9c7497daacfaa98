using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Lantavex.UI.Desktop.MainWindow
{
    /// <summary>
    /// The module tree of the shell. Modules are grouped by their position path ('/' separates the levels); groups
    /// and modules keep the order in which the list names them; a type listed twice is taken once.
    /// </summary>
    public class TreeViewModel
    {
        public TreeViewModel(List<(Type, ModuleInfoAttribute)> modules)
        {
            var seen = new HashSet<Type>();
            foreach (var (view, info) in modules)
            {
                if (!seen.Add(view)) continue;
                var level = Roots;
                foreach (var part in (info.Position ?? "").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var group = level.FirstOrDefault(n => !n.IsModule && n.Caption == part);
                    if (group == null) level.Add(group = new ModuleTreeNode(part));
                    level = group.Children;
                }
                level.Add(new ModuleTreeNode(info.TabTitle, view, info));
            }
        }

        public ObservableCollection<ModuleTreeNode> Roots { get; } = new ObservableCollection<ModuleTreeNode>();

        private static IEnumerable<ModuleTreeNode> All(IEnumerable<ModuleTreeNode> nodes) => nodes.SelectMany(n => new[] { n }.Concat(All(n.Children)));

        public IEnumerable<ModuleTreeNode> Modules => All(Roots).Where(n => n.IsModule);

        /// <summary>
        /// Shows only the modules whose id is in the set (all when the set is null); a group shows while any of its
        /// nodes does.
        /// </summary>
        protected void MakeModulesVisible(HashSet<string> moduleids)
        {
            bool Update(ModuleTreeNode n)
            {
                n.IsVisible = n.IsModule
                    ? moduleids == null || moduleids.Contains(n.ModuleInfo.ModuleId)
                    : n.Children.Select(Update).ToList().Any(v => v);
                return n.IsVisible;
            }
            foreach (var n in Roots) Update(n);
        }

        /// <summary>
        /// Highlights the module of the given view type (none for null or a type that is no module).
        /// </summary>
        public void HighlightModule(Type view)
        {
            foreach (var n in Modules) n.IsHighlighted = n.View == view;
        }
    }
}
