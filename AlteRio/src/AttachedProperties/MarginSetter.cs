/*
 * Lets a panel give one margin to all its direct children. Setting the attached Margin on a Panel
 * hooks its Loaded event, and on load every FrameworkElement child receives that margin.
 */
using System.Windows;
using System.Windows.Controls;

namespace AlteRio.AttachedProperties
{
    public class MarginSetter
    {
        /// <summary>
        /// The default is an empty Thickness, so the change callback runs only when a different
        /// value is set.
        /// </summary>
        public static readonly DependencyProperty MarginProperty =
            DependencyProperty.RegisterAttached("Margin", typeof(Thickness),
                typeof(MarginSetter), new UIPropertyMetadata(new Thickness(),
                    new PropertyChangedCallback(MarginChangedCallback)));

        public static Thickness GetMargin(DependencyObject obj)
        {
            return (Thickness)obj.GetValue(MarginProperty);
        }

        public static void SetMargin(DependencyObject obj, Thickness value)
        {
            obj.SetValue(MarginProperty, value);
        }

        /// <summary>
        /// The sender is cast to Panel, so attaching this to any other element throws here. Each
        /// change subscribes one more Loaded handler.
        /// </summary>
        public static void MarginChangedCallback(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((Panel)sender).Loaded += new RoutedEventHandler(panel_Loaded);
        }

        private static void panel_Loaded(object sender, RoutedEventArgs e)
        {
            Panel panel = (Panel)sender;
            // Only children present at load time get the margin. Children added later, and
            // children that are not FrameworkElements, keep their own margins.
            foreach (var child in panel.Children)
            {
                FrameworkElement element = child as FrameworkElement;
                if (element != null)
                {
                    element.Margin = GetMargin(panel);
                }
            }
        }
    }
}
