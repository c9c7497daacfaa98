// Stand-in for AvalonDock's LayoutDocumentPane: the pane holding the documents.
using System;

namespace Xceed.Wpf.AvalonDock.Layout
{
    public class LayoutDocumentPane : LayoutContainer<LayoutContent>
    {
        public LayoutContent SelectedContent { get; private set; }

        internal event EventHandler SelectedContentChanged;

        internal void SetSelected(LayoutContent content)
        {
            if (SelectedContent == content) return;
            SelectedContent = content;
            SelectedContentChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
