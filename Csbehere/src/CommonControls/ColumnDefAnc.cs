using System.Windows.Controls;

namespace Csbehere.CommonControls
{
    /// <summary>
    /// A column that a view model adds to a DynamicColumnDataGrid2 at run time.
    /// </summary>
    public abstract class ColumnDefAnc
    {
        public object Header { get; set; }
        /// <summary>Position among the grid's columns; below zero appends the column at the end.</summary>
        public int index = -1;

        public abstract DataGridColumn CreateColumn();
    }
}
