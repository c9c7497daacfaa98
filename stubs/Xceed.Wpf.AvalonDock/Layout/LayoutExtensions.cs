// Stand-in for AvalonDock's layout extensions: walking the layout tree.
using System.Collections.Generic;
using System.Linq;

namespace Xceed.Wpf.AvalonDock.Layout
{
    public static class LayoutExtensions
    {
        /// <summary>
        /// All elements below the given one, depth first.
        /// </summary>
        public static IEnumerable<LayoutElement> Descendents(this LayoutElement element)
        {
            foreach (var c in element.ChildElements.ToList())
            {
                yield return c;
                foreach (var d in c.Descendents()) yield return d;
            }
        }
    }
}
