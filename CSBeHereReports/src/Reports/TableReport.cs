/*
 * Renders a sequence of items as one table built by a configurable SimpleReportTable, with
 * 20-point header and 12-point data styles based on shared defaults.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using CSBeHereReports.Helpers;

namespace CSBeHereReports.Reports {
    public class TableReport<TItem> : BHReportBase {
        /// <summary>
        /// The static constructor fills the default styles before this instance initializer runs,
        /// so the BasedOn styles are never null here.
        /// </summary>
        public SimpleReportTable<TItem> Table { get; private set; } = new SimpleReportTable<TItem> {
            TableDataStyle = new Style(DefaultTableDataStyle.TargetType, DefaultTableDataStyle),
            TableHeaderStyle = new Style(DefaultTableDataStyle.TargetType, DefaultTableHeaderStyle),
        };
        public IEnumerable<TItem> DataSource { get; set; }
        static TableReport() {
            DefaultTableHeaderStyle = new Style(typeof(TextElement));
            DefaultTableHeaderStyle.Setters.Add(new Setter(TextElement.FontSizeProperty, 20d));

            DefaultTableDataStyle = new Style(typeof(TextElement));
            DefaultTableDataStyle.Setters.Add(new Setter(TextElement.FontSizeProperty, 12.0));
        }


        static readonly Style DefaultTableHeaderStyle;
        static readonly Style DefaultTableDataStyle;
        protected override void RenderReportBody(FlowDocument document) {
            // With a null or empty DataSource no table is added; Any() enumerates the source once
            // and Render enumerates it again.
            if(DataSource?.Any() == true) {
                document.Blocks.Add(Table.Render(DataSource));
            }
        }
        
        
    }
}
