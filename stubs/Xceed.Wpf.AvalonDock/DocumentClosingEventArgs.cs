// Stand-in for AvalonDock's DocumentClosingEventArgs: a document about to close; Cancel keeps it open.
using System.ComponentModel;
using Xceed.Wpf.AvalonDock.Layout;

namespace Xceed.Wpf.AvalonDock
{
    public class DocumentClosingEventArgs : CancelEventArgs
    {
        public DocumentClosingEventArgs(LayoutDocument document) { Document = document; }

        public LayoutDocument Document { get; }
    }
}
