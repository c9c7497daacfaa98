/*
 * Tab item whose shown state combines a requested Visibility with an AccessGranted flag. Both
 * dependency properties default to visible and granted. A change to either one recomputes the
 * inherited TabItem visibility. When access is granted, the requested value is copied through;
 * otherwise the tab is Collapsed whatever the request.
 */
using System.Windows;
using System.Windows.Controls;
using Csbehere.AttachedProperties;

namespace Csbehere.CommonControls
{
    public class ACTabItem : TabItem, IAccessControlledItem
    {
        public Visibility Visibility
        {
            get { return (Visibility) GetValue(VisibilityProperty); }
            set { SetValue(VisibilityProperty, value); }
        }

        public static readonly DependencyProperty VisibilityProperty =
            DependencyProperty.Register("Visibility", typeof (Visibility), typeof (ACTabItem),
                new PropertyMetadata(Visibility.Visible, VisibilityChanged));


        private static void VisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UpdateBaseVisibility(d);
        }

        public bool AccessGranted
        {
            get { return (bool) GetValue(AccessGrantedProperty); }
            set { SetValue(AccessGrantedProperty, value); }
        }

        public static readonly DependencyProperty AccessGrantedProperty =
            DependencyProperty.Register("AccessGranted", typeof (bool), typeof (ACTabItem),
                new PropertyMetadata(true, AccessGrantedChanged));

        private static void AccessGrantedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UpdateBaseVisibility(d);
        }


        private static void UpdateBaseVisibility(DependencyObject d)
        {
            // Example: with Visibility Hidden and AccessGranted false, the tab is Collapsed.
            // Setting AccessGranted back to true restores Hidden, because the requested value is
            // kept in its own property.
            if (((ACTabItem) d).AccessGranted)
            {
                ((TabItem) d).Visibility = ((ACTabItem) d).Visibility;
                return;
            }
            ((TabItem) d).Visibility = Visibility.Collapsed;

        }
    }
}
