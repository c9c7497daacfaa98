// Stand-in for the Xceed toolkit's PropertyGrid: lists the browsable, writable properties of SelectedObject and
// edits them as text through their type converters.
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Xceed.Wpf.Toolkit
{
    public class PropertyGrid : UserControl
    {
        public static readonly DependencyProperty SelectedObjectProperty =
            DependencyProperty.Register(nameof(SelectedObject), typeof(object), typeof(PropertyGrid), new PropertyMetadata(null, (d, e) => ((PropertyGrid)d).Fill()));

        private readonly DataGrid _grid = new DataGrid { AutoGenerateColumns = false, CanUserAddRows = false, CanUserDeleteRows = false };

        public PropertyGrid()
        {
            _grid.Columns.Add(new DataGridTextColumn { Header = "Name", Binding = new System.Windows.Data.Binding(nameof(PropertyItem.Name)), IsReadOnly = true });
            _grid.Columns.Add(new DataGridTextColumn { Header = "Value", Binding = new System.Windows.Data.Binding(nameof(PropertyItem.Value)) });
            Content = _grid;
        }

        public object SelectedObject
        {
            get => GetValue(SelectedObjectProperty);
            set => SetValue(SelectedObjectProperty, value);
        }

        private void Fill()
        {
            var o = SelectedObject;
            // Read-only properties are left out in this stub, unlike the toolkit's grid, which
            // also lists them, read-only.
            _grid.ItemsSource = o == null ? null : TypeDescriptor.GetProperties(o).Cast<PropertyDescriptor>()
                .Where(p => p.IsBrowsable && !p.IsReadOnly && p.Converter.CanConvertFrom(typeof(string)))
                .OrderBy(p => p.DisplayName)
                .Select(p => new PropertyItem(o, p)).ToList();
        }

        public class PropertyItem
        {
            private readonly object _owner;
            private readonly PropertyDescriptor _property;

            internal PropertyItem(object owner, PropertyDescriptor property)
            {
                _owner = owner;
                _property = property;
            }

            public string Name => _property.DisplayName;

            public string Value
            {
                get => _property.Converter.ConvertToString(_property.GetValue(_owner));
                set => _property.SetValue(_owner, _property.Converter.ConvertFromString(value));
            }
        }
    }
}
