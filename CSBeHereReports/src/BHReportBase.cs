/*
 * Builds a report as a WPF flow document and paginates it into a fixed document.
 * GenerateFlowDocument appends the title, the subclass body and the summary in that order, using
 * the page padding held in dots. RenderDocument passes the result to FlowToFixedDocument, which
 * writes it as XPS into an in-memory package and reads back the first fixed document.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Printing;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using CSBeHereReports.Helpers;

namespace CSBeHereReports {
    public abstract class BHReportBase {
        public string Title { get; set; }
        public string Summary { get; set; }

        /// <summary>
        /// Setting the millimetre padding also recomputes the dot padding that GenerateFlowDocument
        /// uses, so the two stay in step; 25 mm becomes about 94.49 dots.
        /// </summary>
        public virtual Thickness PagePaddingMm {
            get {
                return _pagePaddingMm;
            }
            set {
                _pagePaddingMm = value;
                _pagePadding = new Thickness(PageSizeHelper.MmToDots(value.Left),
                                             PageSizeHelper.MmToDots(value.Top),
                                             PageSizeHelper.MmToDots(value.Right),
                                             PageSizeHelper.MmToDots(value.Bottom));
            }
        }

        protected virtual FlowDocument GenerateFlowDocument() {
            // A column width of 1000 mm converts to about 3779.5 dots, wider than an A4 page, so
            // the text lays out in a single column.
            var document = new FlowDocument {
                ColumnWidth = PageSizeHelper.MmToDots(1000),
                PagePadding = _pagePadding,
            };

            RenderTitle(document);
            RenderReportBody(document);
            RenderSummary(document);

            return document;
        }

        public virtual FixedDocument RenderDocument(Size pageSize) {
            return FlowToFixedDocument(GenerateFlowDocument(), pageSize);
        }
        protected abstract void RenderReportBody(FlowDocument document);   
        protected virtual void RenderTitle(FlowDocument document) {
            if(Title != null) {
                document.Blocks.Add(new Paragraph(new Run(Title)) { Style = TitleStyle });
            }
        }
        protected virtual void RenderSummary(FlowDocument document) {
            if(Summary != null) {
                document.Blocks.Add(new Paragraph(new Run(Summary)) { Style = SummaryStyle });
            }
        }
        private static Style CreateBlockStyle(params Setter[] setters) {
            var style = new Style(typeof(Block));
            foreach(var setter in setters) {
                style.Setters.Add(setter);
            }
            return style;
        }
        public Style TitleStyle { get; set; } = CreateBlockStyle(
            new Setter(TextElement.FontSizeProperty, 25.0),
            new Setter(TextElement.FontWeightProperty, FontWeights.Bold)
       );
        public Style SummaryStyle { get; set; } = CreateBlockStyle(
            new Setter(TextElement.FontSizeProperty, 16.0),
            new Setter(Block.TextAlignmentProperty, TextAlignment.Right)
        );

        /// <summary>
        /// A caller may pass its own paginator, otherwise the flow document's own paginator is
        /// used; its page size is set before writing so pagination follows pageSize.
        /// </summary>
        public static FixedDocument FlowToFixedDocument(FlowDocument document, Size pageSize, DocumentPaginator fpaginator = null) {
            fpaginator = fpaginator ?? ((IDocumentPaginatorSource)document).DocumentPaginator;
            fpaginator.PageSize = pageSize;
            var outputStream = new MemoryStream();
            var container = Package.Open(outputStream, FileMode.Create, FileAccess.ReadWrite);
            var uri = new Uri("pack://tempdoc.xps");

            // AddPackage rejects a URI that is already registered, so any package left under this
            // fixed URI by an earlier call is removed first.
            PackageStore.RemovePackage(uri);
            PackageStore.AddPackage(uri, container);

            var xpsDocument = new XpsDocument(container,
                System.IO.Packaging.CompressionOption.NotCompressed, uri.ToString());

            XpsDocument.CreateXpsDocumentWriter(xpsDocument).Write(fpaginator);

            // The writer produces one fixed document sequence; its first referenced document is
            // loaded and returned.
            return xpsDocument.GetFixedDocumentSequence().References[0].GetDocument(true);
        }
        /// <summary>
        /// Defaults give a 25 mm margin on every side, kept both in dots and in millimetres.
        /// </summary>
        protected Thickness _pagePadding = new Thickness(PageSizeHelper.MmToDots(25));
        protected Thickness _pagePaddingMm = new Thickness(25);
    }
}
