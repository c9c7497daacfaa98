// Stand-in for AvalonDock's layout containers: an element holding child elements.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Markup;

namespace Xceed.Wpf.AvalonDock.Layout
{
    [ContentProperty(nameof(Children))]
    public abstract class LayoutContainer<T> : LayoutElement where T : LayoutElement
    {
        protected LayoutContainer()
        {
            Children.CollectionChanged += (s, e) =>
            {
                if (e.OldItems != null)
                    foreach (T c in e.OldItems) OnChildRemoved(c);
                if (e.NewItems != null)
                    foreach (T c in e.NewItems) c.Parent = this;
            };
        }

        public ObservableCollection<T> Children { get; } = new ObservableCollection<T>();

        internal override IEnumerable<LayoutElement> ChildElements => Children;

        /// <summary>
        /// A removed child that was active hands the activation to the last content left in this container.
        /// </summary>
        private void OnChildRemoved(T child)
        {
            var root = Root;
            child.Parent = null;
            if (root == null || !(child is LayoutContent content)) return;
            if (root.ActiveContent == content || root.LastFocusedDocument == content)
            {
                LayoutContent next = null;
                for (var i = Children.Count - 1; i >= 0 && next == null; i--) next = Children[i] as LayoutContent;
                root.Activate(next, content);
            }
        }
    }
}
