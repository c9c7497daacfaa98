// Stand-in for AvalonDock's LayoutRoot: the top of the layout; tracks the active content and the last focused document.
using System.Collections.Generic;
using System.Windows.Markup;

namespace Xceed.Wpf.AvalonDock.Layout
{
    [ContentProperty(nameof(RootPanel))]
    public class LayoutRoot : LayoutElement
    {
        private LayoutPanel _rootPanel;

        public LayoutPanel RootPanel
        {
            get => _rootPanel;
            set
            {
                if (_rootPanel != null) _rootPanel.Parent = null;
                _rootPanel = value;
                if (value != null) value.Parent = this;
            }
        }

        public DockingManager Manager { get; internal set; }

        public LayoutContent ActiveContent { get; private set; }

        public LayoutDocument LastFocusedDocument { get; private set; }

        internal override IEnumerable<LayoutElement> ChildElements => _rootPanel == null ? new LayoutElement[0] : new LayoutElement[] { _rootPanel };

        /// <summary>
        /// Makes content the active one (null: none); removed is content that just left the layout.
        /// </summary>
        internal void Activate(LayoutContent content, LayoutContent removed = null)
        {
            var old = ActiveContent;
            var oldDoc = LastFocusedDocument;
            ActiveContent = content;
            if (content is LayoutDocument d) LastFocusedDocument = d;
            else if (oldDoc == removed) LastFocusedDocument = null;
            content?.Select();
            if (old != content)
            {
                old?.RaiseIsActiveChanged();
                content?.RaiseIsActiveChanged();
            }
        }
    }
}
