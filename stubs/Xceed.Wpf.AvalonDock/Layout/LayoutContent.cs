// Stand-in for AvalonDock's LayoutContent: a document or tool with its content, its activation and its closing.
using System;
using System.Windows.Markup;

namespace Xceed.Wpf.AvalonDock.Layout
{
    [ContentProperty(nameof(Content))]
    public abstract class LayoutContent : LayoutElement
    {
        public string Title { get; set; }
        public object Content { get; set; }
        public bool CanClose { get; set; } = true;

        public event EventHandler IsActiveChanged;

        internal void RaiseIsActiveChanged() => IsActiveChanged?.Invoke(this, EventArgs.Empty);

        public bool IsActive
        {
            get => Root != null && Root.ActiveContent == this;
            set
            {
                var root = Root;
                if (root == null || value == IsActive) return;
                root.Activate(value ? this : null);
            }
        }

        public bool IsSelected
        {
            // Only a document pane tracks selection here, so a tool in a side pane always reads
            // unselected, unlike AvalonDock, whose side panes also select.
            get => (Parent as LayoutDocumentPane)?.SelectedContent == this;
            set
            {
                if (value) Select();
                else if (IsSelected) ((LayoutDocumentPane)Parent).SetSelected(null);
            }
        }

        internal void Select() => (Parent as LayoutDocumentPane)?.SetSelected(this);

        /// <summary>
        /// Closes the content: the manager may cancel closing a document (DocumentClosing), and reports it closed.
        /// </summary>
        public void Close()
        {
            var manager = Root?.Manager;
            var doc = this as LayoutDocument;
            if (manager != null && doc != null && !manager.RaiseDocumentClosing(doc)) return;
            switch (Parent)
            {
                case LayoutDocumentPane dp: dp.Children.Remove(this); break;
                case LayoutAnchorablePane ap: ap.Children.Remove((LayoutAnchorable)this); break;
            }
            if (manager != null && doc != null) manager.RaiseDocumentClosed(doc);
        }
    }
}
