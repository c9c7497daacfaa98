// Stand-in for AvalonDock's LayoutElement: a node of the docking layout, knowing its parent, its root and the
// elements below it.
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Xceed.Wpf.AvalonDock.Layout
{
    public abstract class LayoutElement : DependencyObject
    {
        public LayoutElement Parent { get; internal set; }

        public LayoutRoot Root
        {
            get
            {
                var e = this;
                while (e.Parent != null) e = e.Parent;
                return e as LayoutRoot;
            }
        }

        internal virtual IEnumerable<LayoutElement> ChildElements => Enumerable.Empty<LayoutElement>();

        /// <summary>
        /// All elements below this one, depth first.
        /// </summary>
        public IEnumerable<LayoutElement> Descendents()
        {
            foreach (var c in ChildElements.ToList())
            {
                yield return c;
                foreach (var d in c.Descendents()) yield return d;
            }
        }
    }
}
