/*
 * Shows a list as one check box per element, each bound two ways to the element's Checked value
 * and showing its Item through ItemsTemplate. Every setter rebuilds the template and picks either
 * the list or a placeholder text. That choice reflects the list only when one of the three
 * properties is set, so items added to the collection later do not replace the placeholder.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Csbehere.CommonControls
{
    /// <summary>
    /// A check box per row of an ItemsAndChecked list, each item shown with ItemsTemplate; when the
    /// list is empty it shows NullOrEmptyPlaceholder instead.
    /// </summary>
    public class ItemsAndCheckedControl : ContentControl
    {
        private readonly ItemsControl list = new ItemsControl();
        private IEnumerable _items;
        private DataTemplate _itemsTemplate;
        private string _placeholder;

        public IEnumerable Items { get => _items; set { _items = value; Refresh(); } }
        public DataTemplate ItemsTemplate { get => _itemsTemplate; set { _itemsTemplate = value; Refresh(); } }
        public string NullOrEmptyPlaceholder { get => _placeholder; set { _placeholder = value; Refresh(); } }

        private void Refresh()
        {
            var checkbox = new FrameworkElementFactory(typeof(CheckBox));
            checkbox.SetBinding(ToggleButton.IsCheckedProperty, new Binding("Checked"));
            checkbox.SetBinding(ContentProperty, new Binding("Item"));
            checkbox.SetValue(ContentTemplateProperty, ItemsTemplate);
            list.ItemTemplate = new DataTemplate { VisualTree = checkbox };
            list.ItemsSource = Items;
            // Only the first element is asked for; null Items and a sequence that yields nothing
            // both count as empty.
            bool empty = Items == null || !Items.GetEnumerator().MoveNext();
            Content = empty ? (object)new TextBlock { Text = NullOrEmptyPlaceholder } : list;
        }
    }
}
