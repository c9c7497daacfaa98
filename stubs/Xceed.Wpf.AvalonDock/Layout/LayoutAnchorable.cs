// Stand-in for AvalonDock's LayoutAnchorable: a tool content of a side pane.
namespace Xceed.Wpf.AvalonDock.Layout
{
    public class LayoutAnchorable : LayoutContent
    {
    }
}
