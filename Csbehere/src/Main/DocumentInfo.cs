using Lantavex.UI.Desktop;
using Xceed.Wpf.AvalonDock.Layout;

namespace Csbehere.Main
{
    /// <summary>
    /// A docked document as the document manager sees it.
    /// </summary>
    internal class DocumentInfo : IDocumentInfo
    {
        public readonly LayoutDocument ldoc;

        public DocumentInfo(LayoutDocument aldoc)
        {
            ldoc = aldoc;
        }

        public object Content => ldoc.Content;
        public string Title => ldoc.Title;
    }
}
