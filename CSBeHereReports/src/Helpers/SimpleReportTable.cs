using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;

namespace CSBeHereReports.Helpers {
    /// <summary>
    /// Helper class for easily defining table in reports
    /// </summary>
    /// <typeparam name="TRow">Report's datasource object type (a table row's data)</typeparam>
    public class SimpleReportTable<TRow> {
        /// <summary>
        /// Style override for the Headers row(s)
        /// </summary>
        public Style TableHeaderStyle { get; set; }

        /// <summary>
        /// Style override for the data row(s)
        /// </summary>
        public Style TableDataStyle { get; set; }

        /// <summary>
        /// Defines a column (but does not change the datasource)
        /// </summary>
        /// <param name="columnHeader">The header's title. (If empty/null: no header row will be added)</param>
        /// <param name="valueSelector">Function, that returns the cell value for the row. Called once for each rendered row.</param>
        /// <param name="columnStyle">Optional style override for the specific column</param>
        public void AddColumn(string columnHeader, Func<TRow, object> valueSelector, Style columnStyle = null) {
            // Columns are rendered in the order they are added.
            _columns.Add(new ReportTableColumn {
                Header = columnHeader,
                ValueSelector = valueSelector,
                Style = columnStyle,
            });
        }
        /// <summary>
        /// Clears the column definitions
        /// </summary>
        public void ClearColumns() {
            _columns.Clear();
        }
        /// <summary>
        /// Renders the table with the row data
        /// </summary>
        /// <param name="tableData">Datasource for this table.</param>
        /// <returns>The Table</returns>
        public Block Render(IEnumerable< TRow > tableData) {
            var table = new Table();
            // Creates one table column per defined column; a column without a style keeps the
            // table defaults.
            foreach (var column in _columns) {
                var col = new TableColumn();
                if(column.Style != null) {
                    col.Style = column.Style;
                }
                table.Columns.Add(col);
            }

            // The header row is added only if at least one column has a non-empty header. Columns
            // without a header get empty cells in that row.
            if (_columns.Any(c => !String.IsNullOrEmpty(c.Header))) {
                table.RowGroups.Add(RenderMainTableHeader());
            }

            // The data row group is always added, even when tableData yields no items.
            var rows = new TableRowGroup { Style  = TableDataStyle };
            // The data source is enumerated once here, and each selector is called once per item.
            foreach (var item in tableData) {
                rows.Rows.Add(RenderTableRow(item));
            }
            table.RowGroups.Add(rows);
            return table;
        }

        private TableRow RenderTableRow(TRow item) {
            var row = new TableRow();
            foreach (var column in _columns) {
                // A null value from the selector gives an empty cell instead of failing.
                row.Cells.Add(new TableCell(new Paragraph(new Run(column.ValueSelector(item)?.ToString()))));
            }
            return row;
        }
        private TableRowGroup RenderMainTableHeader() {
            var group = new TableRowGroup { Style = TableHeaderStyle };
            var row = new TableRow();
            group.Rows.Add(row);
            foreach (var column in _columns) {
                row.Cells.Add(new TableCell(new Paragraph(new Run(column.Header))));
            }
            return group;
        }

        readonly List<ReportTableColumn> _columns = new List<ReportTableColumn>();

        internal class ReportTableColumn {
            public string Header { get; set; }
            public Func<TRow, object> ValueSelector { get; set; }
            public Style Style { get; set; }
        }
    }
}
