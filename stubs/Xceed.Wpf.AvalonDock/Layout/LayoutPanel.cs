// Stand-in for AvalonDock's LayoutPanel: panes side by side or one above the other.
using System.Windows.Controls;

namespace Xceed.Wpf.AvalonDock.Layout
{
    public class LayoutPanel : LayoutContainer<LayoutElement>
    {
        public Orientation Orientation { get; set; }
    }
}
