using System.Windows.Controls;
using System.Windows.Data;

namespace Csbehere.CommonControls
{
    /// <summary>
    /// What a printed report takes from a grid column: its header, binding and width.
    /// </summary>
    public class ColumnInfo
    {
        public object Header { get; }
        public BindingBase Binding { get; }
        public double Width { get; }

        public ColumnInfo(DataGridColumn column)
        {
            Header = column.Header;
            Binding = (column as DataGridBoundColumn)?.Binding;
            Width = column.ActualWidth;
        }
    }
}
