/*
 * The shell's button bar control. Three dependency properties carry the favourites toggle and the
 * two button lists, and the constructor binds the lists to properties of the hosting window. The
 * click handler dims and fades in again any button whose data asks for feedback.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Animation;

namespace Lantavex.UI.Desktop
{
    /// <summary>
    /// The shell's button bar: the favourites (in a drop-down opened by FavouritesToggle) and the context buttons of
    /// the active document. Unless bound otherwise, the collections are the window's ContextFavouritesButtons and
    /// ContextActionsButtons properties.
    /// </summary>
    public partial class ContextMenu : UserControl
    {
        /// <summary>
        /// Two-way binding is the default here, so the open state of the drop-down flows back to
        /// the bound source without Mode=TwoWay.
        /// </summary>
        public static readonly DependencyProperty FavouritesToggleProperty =
            DependencyProperty.Register(nameof(FavouritesToggle), typeof(bool), typeof(ContextMenu), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty FavouritesButtonsProperty =
            DependencyProperty.Register(nameof(FavouritesButtons), typeof(IEnumerable<ButtonData>), typeof(ContextMenu));
        public static readonly DependencyProperty ActionsButtonsProperty =
            DependencyProperty.Register(nameof(ActionsButtons), typeof(IEnumerable<ButtonData>), typeof(ContextMenu));

        public bool FavouritesToggle
        {
            get => (bool)GetValue(FavouritesToggleProperty);
            set => SetValue(FavouritesToggleProperty, value);
        }

        public IEnumerable<ButtonData> FavouritesButtons
        {
            get => (IEnumerable<ButtonData>)GetValue(FavouritesButtonsProperty);
            set => SetValue(FavouritesButtonsProperty, value);
        }

        public IEnumerable<ButtonData> ActionsButtons
        {
            get => (IEnumerable<ButtonData>)GetValue(ActionsButtonsProperty);
            set => SetValue(ActionsButtonsProperty, value);
        }

        public ContextMenu()
        {
            InitializeComponent();
            // The binding source is the nearest Window above the control; until the control sits
            // in a window, both lists have no source and stay null.
            var window = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(Window), 1);
            SetBinding(FavouritesButtonsProperty, new Binding("ContextFavouritesButtons") { RelativeSource = window });
            // These bindings are set in the constructor, so a value or binding that a parent sets
            // afterwards on either property replaces them.
            SetBinding(ActionsButtonsProperty, new Binding("ContextActionsButtons") { RelativeSource = window });
        }

        /// <summary>
        /// A button with feedback flashes when its command has run.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Only a button whose DataContext is a ButtonData with HasFeedBack animates: opacity
            // runs from 0.3 back to 1 over 600 ms.
            if (((Button)sender).DataContext is ButtonData bd && bd.HasFeedBack)
                ((Button)sender).BeginAnimation(OpacityProperty, new DoubleAnimation(0.3, 1, TimeSpan.FromMilliseconds(600)));
        }
    }
}
