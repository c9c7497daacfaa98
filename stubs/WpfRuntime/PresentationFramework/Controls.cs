// Stand-in for WPF's list controls where no WPF exists (Mono): the selection they hold, no display.
using System.Collections;

namespace System.Windows.Controls.Primitives
{
    public partial class MultiSelector
    {
        public IList SelectedItems { get; } = new ArrayList();
    }
}
