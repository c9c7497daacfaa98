using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.CommonControls
{
    /// <summary>
    /// A DataGrid that keeps its own columns and adds the columns of DynamicColumns after them
    /// (or at their index); a new DynamicColumns value replaces the columns added before.
    /// </summary>
    public class DynamicColumnDataGrid2 : DataGrid
    {
        public static readonly DependencyProperty DynamicColumnsProperty = DependencyProperty.Register(nameof(DynamicColumns),
            typeof(IEnumerable<ColumnDefAnc>), typeof(DynamicColumnDataGrid2), new PropertyMetadata(null, (d, e) => ((DynamicColumnDataGrid2)d).ReplaceDynamicColumns()));

        public IEnumerable<ColumnDefAnc> DynamicColumns
        {
            get => (IEnumerable<ColumnDefAnc>)GetValue(DynamicColumnsProperty);
            set => SetValue(DynamicColumnsProperty, value);
        }

        readonly List<DataGridColumn> _added = new List<DataGridColumn>();

        void ReplaceDynamicColumns()
        {
            foreach (var c in _added)
                Columns.Remove(c);
            _added.Clear();
            foreach (var def in DynamicColumns ?? Enumerable.Empty<ColumnDefAnc>())
            {
                var col = def.CreateColumn();
                if (def.index >= 0 && def.index <= Columns.Count)
                    Columns.Insert(def.index, col);
                else
                    Columns.Add(col);
                _added.Add(col);
            }
        }
    }
}
