// Stand-in for the Xceed toolkit's DropDownButton: a toggle button that opens DropDownContent in a popup.
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Xceed.Wpf.Toolkit
{
    public class DropDownButton : ToggleButton
    {
        public static readonly DependencyProperty DropDownContentProperty =
            DependencyProperty.Register(nameof(DropDownContent), typeof(object), typeof(DropDownButton), new PropertyMetadata(null, (d, e) => ((DropDownButton)d)._popup.Child = e.NewValue as UIElement));

        private readonly Popup _popup;

        public DropDownButton()
        {
            _popup = new Popup { PlacementTarget = this, StaysOpen = false };
            _popup.SetBinding(Popup.IsOpenProperty, new Binding(nameof(IsChecked)) { Source = this, Mode = BindingMode.TwoWay });
            _popup.SetBinding(DataContextProperty, new Binding(nameof(DataContext)) { Source = this });
        }

        public object DropDownContent
        {
            get => GetValue(DropDownContentProperty);
            set => SetValue(DropDownContentProperty, value);
        }

        /// <summary>
        /// In this stub IsOpen is a plain property over IsChecked, unlike the toolkit's control,
        /// where IsOpen is a dependency property that can be bound.
        /// </summary>
        public bool IsOpen
        {
            get => IsChecked == true;
            set => IsChecked = value;
        }
    }
}
