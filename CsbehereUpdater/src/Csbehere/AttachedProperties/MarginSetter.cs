using System;
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.AttachedProperties
{
    /// <summary>
    /// Contains an attached property that is used to set the margin of any <see cref="Panel"/>'s children
    /// with a single declaration on the <see cref="Panel"/> itself.
    /// </summary>
    public class MarginSetter
    {
        /// <summary>
        /// The attached property that sets the <see cref="FrameworkElement.Margin"/> property of the UIElements
        /// that are children of the panel the attached property is applied to.
        /// </summary>
        public static readonly DependencyProperty MarginProperty = DependencyProperty.RegisterAttached(
                                                        "Margin", typeof(Thickness), typeof(MarginSetter),
                                                        new UIPropertyMetadata(new Thickness(), new PropertyChangedCallback(MarginChangedCallback)));

        /// <summary>
        /// Gets the value of the <see cref="MarginProperty"/> attached property.
        /// </summary>
        /// <param name="obj">The <see cref="Panel"/> that the attached property is attached to.</param>
        public static Thickness GetMargin(DependencyObject obj)
        {
            return (Thickness)obj.GetValue(MarginProperty);
        }

        /// <summary>
        /// Sets the value of the attached property for whatever <see cref="Panel"/> it is applied to.
        /// </summary>
        /// <param name="obj">The <see cref="Panel"/> to set the attached property for.</param>
        public static void SetMargin(DependencyObject obj, Thickness value)
        {
            obj.SetValue(MarginProperty, value);
        }

        public static void MarginChangedCallback(Object sender, DependencyPropertyChangedEventArgs e)
        {
            ((Panel)sender).Loaded += new RoutedEventHandler(panel_Loaded);
        }

        private static void panel_Loaded(Object sender, RoutedEventArgs e)
        {
            var s = (Panel)sender;
            foreach (var i in s.Children)
            {
                if (i is FrameworkElement element) element.Margin = GetMargin(s);
            }
        }
    }
}
