// Stand-in for AvalonDock's LayoutDocument: a document of the document pane.
namespace Xceed.Wpf.AvalonDock.Layout
{
    public class LayoutDocument : LayoutContent
    {
        public bool IsLastFocusedDocument => Root != null && Root.LastFocusedDocument == this;
    }
}
