// Stand-in for AvalonDock's LayoutAnchorablePane: a side pane of tool contents.
using System.Windows;

namespace Xceed.Wpf.AvalonDock.Layout
{
    public class LayoutAnchorablePane : LayoutContainer<LayoutAnchorable>
    {
        public GridLength DockWidth { get; set; } = new GridLength(1, GridUnitType.Star);
    }
}
