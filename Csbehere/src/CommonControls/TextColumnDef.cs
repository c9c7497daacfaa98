/*
 * A ColumnDefAnc that builds a read-only DataGridTextColumn from its header and binding; index
 * stays -1, so the grid appends the column unless a caller sets index.
 */
using System.Windows.Controls;
using System.Windows.Data;

namespace Csbehere.CommonControls
{
    /// <summary>
    /// A read-only text column showing the bound value.
    /// </summary>
    public class TextColumnDef : ColumnDefAnc
    {
        public BindingBase Binding { get; }

        public TextColumnDef(object header, BindingBase binding)
        {
            Header = header;
            Binding = binding;
        }

        public override DataGridColumn CreateColumn() => new DataGridTextColumn { Header = Header, Binding = Binding, IsReadOnly = true };
    }
}
