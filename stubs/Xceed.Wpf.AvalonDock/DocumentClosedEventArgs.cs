// Stand-in for AvalonDock's DocumentClosedEventArgs: a document that has closed.
using System;
using Xceed.Wpf.AvalonDock.Layout;

namespace Xceed.Wpf.AvalonDock
{
    public class DocumentClosedEventArgs : EventArgs
    {
        public DocumentClosedEventArgs(LayoutDocument document) { Document = document; }

        public LayoutDocument Document { get; }
    }
}
