/*
 * Attached property that lets a ScrollViewer be panned by dragging with the left mouse button.
 * Enabling it waits for Loaded to hook the mouse handlers, while Unloaded or disabling unhooks
 * them. On button down, the scroll offsets and pointer position are stored in a static dictionary
 * keyed by the viewer. Each move with the button held then scrolls by the pointer's displacement
 * from that start. Button up or leaving the viewer restores the cursor and releases capture.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Csbehere.Utils.Behaviours
{
    public class DragScrollBehaviour
    {
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.RegisterAttached(
             "IsEnabled",
             typeof(bool),
             typeof(DragScrollBehaviour),
             new PropertyMetadata(false, IsEnabledChanged));

        public static bool GetIsEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsEnabledProperty);
        }

        public static void SetIsEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(IsEnabledProperty, value);
        }

        static void IsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ScrollViewer target)
            {
                if (((bool)e.NewValue))
                {
                    // The mouse handlers are wired in targetLoaded, so they take effect from the
                    // viewer's next Loaded event.
                    target.Loaded += targetLoaded;
                }
                else
                {
                    target.Loaded -= targetLoaded;
                    // targetLoaded subscribed Unloaded, so it is removed here as well.
                    target.Unloaded -= targetUnloaded;
                    // Calling the unload handler directly detaches the mouse handlers and drops
                    // any stored drag start at once; the event args are not read.
                    targetUnloaded(target, new RoutedEventArgs());
                }
            }
        }

        private static void targetUnloaded(object sender, RoutedEventArgs e)
        {
            if (sender is ScrollViewer target)
            {
                _captures.Remove(sender);
                target.PreviewMouseLeftButtonDown -= PreviewMouseLeftButtonDown;
                target.PreviewMouseMove -= PreviewMouseMove;
                target.PreviewMouseLeftButtonUp -= PreviewMouseLeftButtonUp;
                target.MouseLeave -= Target_MouseLeave;
            }
        }

        private static void targetLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is ScrollViewer target)
            {
                target.Unloaded += targetUnloaded;
                target.PreviewMouseLeftButtonDown += PreviewMouseLeftButtonDown;
                target.PreviewMouseMove += PreviewMouseMove;
                target.PreviewMouseLeftButtonUp += PreviewMouseLeftButtonUp;
                target.MouseLeave += Target_MouseLeave;
            }
        }

        /// <summary>
        /// Drag start state taken at button down: Offset holds the scroll offsets, and Point holds
        /// the pointer position relative to the viewer.
        /// </summary>
        private class MouseCapture
        {
            public Point Offset { get; set; }
            public Point Point { get; set; }
        }

        /// <summary>
        /// Shared by all viewers and keyed by the ScrollViewer. An entry is dropped on unload, or
        /// on the first move seen with the left button released.
        /// </summary>
        private static Dictionary<object, MouseCapture> _captures = new Dictionary<object, MouseCapture>();

        private static void PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is ScrollViewer target)
            {
                // Mouse.OverrideCursor applies to the whole application, not just this viewer,
                // until releaseCapture sets it back to null.
                Mouse.OverrideCursor = Cursors.ScrollAll;
                _captures[target] = new MouseCapture
                {
                    Offset = new Point(target.HorizontalOffset, target.VerticalOffset),
                    Point = e.GetPosition(target)
                };
            }
        }

        private static void Target_MouseLeave(object sender, MouseEventArgs e)
        {
            releaseCapture(sender);
        }

        private static void PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            releaseCapture(sender);
        }

        private static void releaseCapture(object sender)
        {
            if (sender is ScrollViewer target)
            {
                Mouse.OverrideCursor = null;
                target.ReleaseMouseCapture();
            }
        }

        private static void PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (!_captures.ContainsKey(sender))
                return;
            // releaseCapture leaves the entry in place, so it is removed here. Panning cannot
            // resume without a new press.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                _captures.Remove(sender);
                return;
            }
            if (sender is ScrollViewer target)
            {
                var mouseCapture = _captures[sender];
                var currentPoint = e.GetPosition(target);
                var yDiff = currentPoint.Y - mouseCapture.Point.Y;
                var xDiff = currentPoint.X - mouseCapture.Point.X;

                // Mouse capture is taken only once the pointer is more than 5 units from the press
                // point on either axis.
                if (System.Math.Abs(yDiff) > 5 ||
                    System.Math.Abs(xDiff) > 5)
                {
                    target.CaptureMouse();
                }

                // The offset moves opposite to the pointer, so the content follows it. For
                // example, a start offset Y of 100 with the pointer moved down 30 gives offset 70.
                target.ScrollToVerticalOffset(mouseCapture.Offset.Y - yDiff);
                target.ScrollToHorizontalOffset(mouseCapture.Offset.X - xDiff);
            }
        }
    }
}
