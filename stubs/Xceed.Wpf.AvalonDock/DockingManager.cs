// Stand-in for AvalonDock's DockingManager: hosts a layout, raises the document closing events, and shows the layout
// plainly (panels as grid cells, side panes as titled areas, documents as closable tabs).
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using Xceed.Wpf.AvalonDock.Layout;

namespace Xceed.Wpf.AvalonDock
{
    [ContentProperty(nameof(Layout))]
    public class DockingManager : UserControl
    {
        private LayoutRoot _layout;

        public LayoutRoot Layout
        {
            get => _layout;
            set
            {
                if (_layout != null) _layout.Manager = null;
                _layout = value;
                if (value != null) value.Manager = this;
                // The visual tree is built once, when a layout is set; afterwards only document
                // panes follow their children, unlike AvalonDock, which tracks every layout
                // change.
                Content = value?.RootPanel == null ? null : Build(value.RootPanel);
            }
        }

        public event EventHandler<DocumentClosingEventArgs> DocumentClosing;
        public event EventHandler<DocumentClosedEventArgs> DocumentClosed;

        /// <summary>
        /// False when a handler cancelled the closing.
        /// </summary>
        internal bool RaiseDocumentClosing(LayoutDocument document)
        {
            var e = new DocumentClosingEventArgs(document);
            DocumentClosing?.Invoke(this, e);
            return !e.Cancel;
        }

        internal void RaiseDocumentClosed(LayoutDocument document) => DocumentClosed?.Invoke(this, new DocumentClosedEventArgs(document));

        private UIElement Build(LayoutElement element)
        {
            switch (element)
            {
                case LayoutPanel panel: return BuildPanel(panel);
                case LayoutAnchorablePane ap:
                    // Side panes become plain tabs with no close button, fixed to the children
                    // they had when built.
                    return new TabControl { ItemsSource = ap.Children.Select(a => new TabItem { Header = a.Title, Content = a.Content }).ToList(), SelectedIndex = 0 };
                case LayoutDocumentPane dp: return BuildDocumentPane(dp);
                default: return new ContentControl();
            }
        }

        private Grid BuildPanel(LayoutPanel panel)
        {
            var grid = new Grid();
            var horizontal = panel.Orientation == Orientation.Horizontal;
            for (var i = 0; i < panel.Children.Count; i++)
            {
                var size = panel.Children[i] is LayoutAnchorablePane ap ? ap.DockWidth : new GridLength(1, GridUnitType.Star);
                if (horizontal) grid.ColumnDefinitions.Add(new ColumnDefinition { Width = size });
                else grid.RowDefinitions.Add(new RowDefinition { Height = size });
                var child = Build(panel.Children[i]);
                if (horizontal) Grid.SetColumn(child, i); else Grid.SetRow(child, i);
                grid.Children.Add(child);
            }
            return grid;
        }

        private TabControl BuildDocumentPane(LayoutDocumentPane pane)
        {
            var tabs = new TabControl();
            TabItem TabOf(LayoutContent c) => tabs.Items.Cast<TabItem>().FirstOrDefault(t => t.Tag == c);
            void Add(LayoutContent doc)
            {
                var title = new TextBlock { Text = doc.Title };
                // An untitled document shows its content's DataContext.TabTitle, where AvalonDock
                // shows Title.
                if (doc.Title == null && doc.Content != null)
                    title.SetBinding(TextBlock.TextProperty, new Binding("DataContext.TabTitle") { Source = doc.Content });
                var close = new Button { Content = "×", Margin = new Thickness(6, 0, 0, 0), Padding = new Thickness(3, 0, 3, 0), Visibility = doc.CanClose ? Visibility.Visible : Visibility.Collapsed };
                close.Click += (s, e) => doc.Close();
                var header = new StackPanel { Orientation = Orientation.Horizontal };
                header.Children.Add(title);
                header.Children.Add(close);
                tabs.Items.Add(new TabItem { Header = header, Content = doc.Content, Tag = doc });
            }
            foreach (var d in pane.Children) Add(d);
            pane.Children.CollectionChanged += (s, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Reset) tabs.Items.Clear();
                if (e.OldItems != null)
                    foreach (LayoutContent d in e.OldItems) { var t = TabOf(d); if (t != null) { t.Content = null; tabs.Items.Remove(t); } }
                if (e.NewItems != null)
                    foreach (LayoutContent d in e.NewItems) Add(d);
            };
            pane.SelectedContentChanged += (s, e) => tabs.SelectedItem = pane.SelectedContent == null ? null : TabOf(pane.SelectedContent);
            tabs.SelectionChanged += (s, e) =>
            {
                if (e.OriginalSource == tabs && tabs.SelectedItem is TabItem t && t.Tag is LayoutContent c) c.IsActive = true;
            };
            return tabs;
        }
    }
}
