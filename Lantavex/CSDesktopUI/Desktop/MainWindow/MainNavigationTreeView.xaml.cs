/*
 * Shows the module tree and opens a module as a document when its item gets a left mouse button
 * release or Enter; group nodes are ignored.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Lantavex.UI.Desktop.MainWindow
{
    /// <summary>
    /// The shell's module tree; a click (or Enter) on a module opens it as a document. Unless bound otherwise,
    /// ModulesTreeModel is the window's ModulesTreeModel property.
    /// </summary>
    public partial class MainNavigationTreeView : UserControl
    {
        public static readonly DependencyProperty ModulesTreeModelProperty =
            DependencyProperty.Register(nameof(ModulesTreeModel), typeof(TreeViewModel), typeof(MainNavigationTreeView));

        public TreeViewModel ModulesTreeModel
        {
            get => (TreeViewModel)GetValue(ModulesTreeModelProperty);
            set => SetValue(ModulesTreeModelProperty, value);
        }

        public MainNavigationTreeView()
        {
            InitializeComponent();
            // The tree model comes from the nearest Window above the control, unless a parent sets
            // or binds the property afterwards.
            SetBinding(ModulesTreeModelProperty, new Binding("ModulesTreeModel") { RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(Window), 1) });
        }

        private static void Open(object sender, RoutedEventArgs e)
        {
            // IsModule means View is set, so FindOrCreateDocument_DDC either selects an open
            // document of exactly that view type or creates one.
            if (((FrameworkElement)sender).DataContext is ModuleTreeNode node && node.IsModule)
            {
                DocumentManager.FindOrCreateDocument_DDC(node.View);
                // The event is marked handled only after a module has been opened, so it goes no
                // further.
                e.Handled = true;
            }
        }

        private void Item_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) => Open(sender, e);

        private void Item_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter) Open(sender, e);
        }
    }
}
