// Stand-in for WPF's controls where no WPF exists (Mono): the selection a list holds and the view model a view shows, no display.
using System.Collections;

namespace System.Windows.Controls.Primitives
{
    public partial class MultiSelector
    {
        public IList SelectedItems { get; } = new ArrayList();
    }
}

namespace System.Windows
{
    public partial class FrameworkElement
    {
        // The view model a view shows; nothing binds to it.
        public object DataContext { get; set; }
    }

    public partial class MessageBox
    {
        // Nobody is there to answer: no button is chosen.
        public static MessageBoxResult Show(string messageBoxText) => MessageBoxResult.None;
        public static MessageBoxResult Show(string messageBoxText, string caption) => MessageBoxResult.None;
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button) => MessageBoxResult.None;
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon) => MessageBoxResult.None;
    }
}

namespace System.Windows.Controls
{
    public partial class ItemCollection
    {
        internal ItemCollection() : base(new System.Collections.ArrayList()) { }
    }
}
