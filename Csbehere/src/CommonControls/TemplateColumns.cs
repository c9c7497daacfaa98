/*
 * An attached property that turns each (header, cell template) pair into a DataGridTemplateColumn
 * appended after the grid's existing columns. A private attached list records which columns it
 * added, so the next value removes exactly those.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.CommonControls
{
    /// <summary>
    /// Gives a DataGrid one template column per (header, cell template) pair, as the presence
    /// grids build them; a new value replaces the columns added before, the grid's own stay.
    /// </summary>
    public static class TemplateColumns
    {
        public static readonly DependencyProperty ColumnsProperty = DependencyProperty.RegisterAttached("Columns",
            typeof(IEnumerable<Tuple<string, DataTemplate>>), typeof(TemplateColumns), new PropertyMetadata(null, ColumnsChanged));

        /// <summary>
        /// Per grid, the columns made by the last change; it stays unset until the first change,
        /// which the null check below treats as an empty list.
        /// </summary>
        static readonly DependencyProperty AddedProperty = DependencyProperty.RegisterAttached("Added",
            typeof(List<DataGridColumn>), typeof(TemplateColumns));

        public static IEnumerable<Tuple<string, DataTemplate>> GetColumns(DependencyObject d) => (IEnumerable<Tuple<string, DataTemplate>>)d.GetValue(ColumnsProperty);
        public static void SetColumns(DependencyObject d, IEnumerable<Tuple<string, DataTemplate>> value) => d.SetValue(ColumnsProperty, value);

        static void ColumnsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast limits the property to DataGrid; on any other element the first change
            // throws InvalidCastException.
            var grid = (DataGrid)d;
            foreach (var c in (List<DataGridColumn>)grid.GetValue(AddedProperty) ?? new List<DataGridColumn>())
                grid.Columns.Remove(c);
            // A null value leaves the grid with no added columns and stores an empty list.
            var added = (GetColumns(grid) ?? Enumerable.Empty<Tuple<string, DataTemplate>>())
                .Select(t => (DataGridColumn)new DataGridTemplateColumn { Header = t.Item1, CellTemplate = t.Item2 }).ToList();
            foreach (var c in added)
                grid.Columns.Add(c);
            grid.SetValue(AddedProperty, added);
        }
    }
}
