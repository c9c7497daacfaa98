/*
 * A scroll view whose content is framed by a vertical and a horizontal ruler that follow its
 * scroll offsets. Scrolling the content moves both rulers and the separate scroll bars, while
 * dragging those bars or scrolling the vertical ruler moves the content. On mouse move it
 * highlights the hovered row and records the hovered column index and the fraction across that
 * column. When the horizontal adorner is enabled, a RulerAdorner created on Loaded follows the
 * mouse and shows a time interpolated between the TimeSpan values in HorizontalItemsSource.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Csbehere.Modules.MonthOverview
{
    /// <summary>
    /// Interaction logic for RulerScrollView.xaml
    /// </summary>
    [System.Windows.Markup.ContentProperty(nameof(AdditionalContent))]
    public partial class RulerScrollView : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Read only in Loaded and in mouse move, so the adorner is created only if this is true
        /// when the control loads.
        /// </summary>
        public static readonly DependencyProperty IsHorizonalAdornerEnabledProperty = DependencyProperty.Register(nameof(IsHorizonalAdornerEnabled), typeof(bool), typeof(RulerScrollView), new PropertyMetadata(false));
        public static readonly DependencyProperty AdditionalContentProperty = DependencyProperty.Register(nameof(AdditionalContent), typeof(object), typeof(RulerScrollView), new PropertyMetadata());
        /// <summary>
        /// When the adorner is enabled, mouse move casts this collection to
        /// ICollection&lt;TimeSpan&gt;, so the items must be TimeSpan values in that case.
        /// </summary>
        public static readonly DependencyProperty HorizontalItemsSourceProperty = DependencyProperty.Register(nameof(HorizontalItemsSource), typeof(System.Collections.ICollection), typeof(RulerScrollView), new PropertyMetadata());
        public static readonly DependencyProperty VerticalItemsSourceProperty = DependencyProperty.Register(nameof(VerticalItemsSource), typeof(System.Collections.ICollection), typeof(RulerScrollView), new PropertyMetadata());

        public static readonly DependencyProperty RulerRowDataTemplateProperty = DependencyProperty.Register(nameof(RulerRowDataTemplate), typeof(DataTemplate), typeof(RulerScrollView));
        public static readonly DependencyProperty RulerColumnDataTemplateProperty = DependencyProperty.Register(nameof(RulerColumnDataTemplate), typeof(DataTemplate), typeof(RulerScrollView));

        public bool IsHorizonalAdornerEnabled
        {
            get => (bool)GetValue(IsHorizonalAdornerEnabledProperty);
            set => SetValue(IsHorizonalAdornerEnabledProperty, value);
        }
        public object AdditionalContent
        {
            get { return GetValue(AdditionalContentProperty); }
            set { SetValue(AdditionalContentProperty, value); }
        }
        public System.Collections.ICollection HorizontalItemsSource
        {
            get { return (System.Collections.ICollection)GetValue(HorizontalItemsSourceProperty); }
            set { SetValue(HorizontalItemsSourceProperty, value); }
        }
        public System.Collections.ICollection VerticalItemsSource
        {
            get { return (System.Collections.ICollection)GetValue(VerticalItemsSourceProperty); }
            set { SetValue(VerticalItemsSourceProperty, value); }
        }

        public DataTemplate RulerRowDataTemplate
        {
            get => (DataTemplate)GetValue(RulerRowDataTemplateProperty);
            set => SetValue(RulerRowDataTemplateProperty, value);
        }

        public DataTemplate RulerColumnDataTemplate
        {
            get => (DataTemplate)GetValue(RulerColumnDataTemplateProperty);
            set => SetValue(RulerColumnDataTemplateProperty, value);
        }

        private double _u;
        /// <summary>
        /// Fraction of the way across the hovered column, from 0 up to but not including 1.
        /// </summary>
        public double U
        {
            get => _u;
            private set
            {
                if (_u != value)
                {
                    _u = value;
                    RaisePropertyChanged();
                }
            }
        }

        private int _hmouse;
        /// <summary>
        /// Index of the hovered column; at the far right edge it can equal the column count.
        /// </summary>
        public int HorizontalMouseOver
        {
            get => _hmouse;
            private set
            {
                if (_hmouse != value)
                {
                    _hmouse = value;
                    RaisePropertyChanged();
                }
            }
        }
        private RulerAdorner _adorner;
        private TextBlock _adornertextblock;

        public RulerScrollView()
        {
            InitializeComponent();
            this.Loaded += RulerScrollView_Loaded;
        }

        private void RulerScrollView_Loaded(object sender, RoutedEventArgs e)
        {
            if (IsHorizonalAdornerEnabled)
            {
                // Built once and reused when Loaded fires again, for example after the control is
                // reloaded.
                if (_adorner == null)
                {
                    // Panel stacks the time text above a short angled line and then a vertical
                    // tick that marks the mouse X.
                    _adornertextblock = new TextBlock { Text = "0:00:00", Margin = new Thickness(6, 0, 0, 0) };
                    _adorner = new RulerAdorner(this);
                    var panel = new StackPanel();
                    panel.Children.Add(_adornertextblock);

                    panel.Children.Add(new Polyline()
                    {
                        Points = { new Point(0, 5), new Point(5, 0), new Point(50, 0) },
                        Stroke = new SolidColorBrush(Color.FromArgb(175, 47, 47, 47))
                    });
                    panel.Children.Add(new Polyline()
                    {
                        Points = { new Point(0, 17), new Point(0, 0) },
                        Stroke = new SolidColorBrush(Color.FromArgb(127, 127, 127, 127))
                    });
                    _adorner.Child = panel;
                }


                // Only added when the adorner has no visual parent, so repeated Loaded events do
                // not add it twice.
                if (VisualTreeHelper.GetParent(_adorner) == null)
                {
                    AdornerLayer.GetAdornerLayer(this).Add(_adorner);
                }
            }
        }

        private void scContent_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // The content viewer is the driver: its offsets are copied to both rulers and to both
            // scroll bars.
            scVRuler.ScrollToVerticalOffset(e.VerticalOffset);
            scHRuler.ScrollToHorizontalOffset(e.HorizontalOffset);
            scVBar.Value = e.VerticalOffset;
            scHBar.Value = e.HorizontalOffset;
        }

        private void HScrollBar_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            // Moving the content raises ScrollChanged, which then sets the bar values again from
            // the new offset.
            scViewer.ScrollToHorizontalOffset(e.NewValue);
        }

        private void VScrollBar_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            scViewer.ScrollToVerticalOffset(e.NewValue);
        }

        private void scRuler_Scroll(object sender, ScrollChangedEventArgs e)
        {
            // Only the vertical offset is taken from the ruler.
            scViewer.ScrollToVerticalOffset(e.VerticalOffset);
        }

        private void scViewer_PreviewMouseMove(object sender, MouseEventArgs e)
        {

        }

        private bool break_now;
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        private void Root_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            break_now = !break_now;
        }

        private void Root_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Rows and columns are treated as equal in size. With zero columns colwidth is
            // infinite, so U and the index come out 0 and the adorner time falls through to zero.
            var rowheight = ContentPresenter.ActualHeight / VerticalItemsSource.Count;
            var colwidth = ContentPresenter.ActualWidth / HorizontalItemsSource.Count;
            var position = e.GetPosition(ContentPresenter);

            // Snaps Y down to the top of its row and caps it at the last row: with height 300 and
            // 10 rows, Y 95 gives 90 and Y 310 gives 270.
            var hl_offset_y = VerticalItemsSource.Count != 0 ? Math.Min(position.Y - position.Y % rowheight, (rowheight * (VerticalItemsSource.Count - 1))) : 0;

            VRHighlight.Margin = new Thickness(0, hl_offset_y, 0, 0);

            // Clamps a point left of the content to 0, so U and the column index are never
            // negative.
            if (position.X < 0)
                position = new Point(0, position.Y);

            // With width 600 and 12 columns each column is 50 wide, so X 130 gives U 0.6 and
            // column 2.
            U = position.X % colwidth / colwidth;

            HorizontalMouseOver = (int)(position.X / colwidth);

            if (IsHorizonalAdornerEnabled && _adorner != null)
            {
                // Placed at the ruler width plus the mouse X inside the viewer, and 21 units above
                // the control.
                _adorner.Position = new Point(scVRuler.ActualWidth + Math.Max(0, e.GetPosition(scViewer).X), -21);
                TimeSpan duration;
                var listHor = (ICollection<TimeSpan>)HorizontalItemsSource;
                // Between two columns the time is interpolated, so 8:00 and 9:00 at U 0.6 give
                // 8:36. The last column extrapolates by the spacing of the last two, so 22:00 and
                // 23:00 at U 0.5 give 23:30. Any higher index gives zero.
                if (HorizontalMouseOver < HorizontalItemsSource.Count - 1)
                    duration = new TimeSpan((long)(listHor.ElementAt(HorizontalMouseOver).Ticks * (1 - U) + listHor.ElementAt(HorizontalMouseOver + 1).Ticks * U));
                else if (HorizontalMouseOver == HorizontalItemsSource.Count - 1)
                    duration = new TimeSpan((long)(listHor.Last().Ticks * (1 - U) + (listHor.Last().Ticks + (listHor.Last().Ticks - listHor.ElementAt(Math.Max(0, HorizontalItemsSource.Count - 2)).Ticks)) * U));
                else
                    duration = new TimeSpan();
                // The hh component drops whole days, so an extrapolated 24:30 is shown as
                // 00:30:00.
                _adornertextblock.Text = duration.ToString(@"hh\:mm\:ss");
                // The Position setter does not invalidate layout, so a new arrange pass is
                // requested here to apply it.
                _adorner.InvalidateArrange();
            }
        }

        /// <summary>
        /// Adorner that hosts one child element and draws it at Position, relative to the adorned
        /// control.
        /// </summary>
        public class RulerAdorner : Adorner
        {
            private FrameworkElement _child;
            private Point _position;

            public RulerAdorner(UIElement adornedElement)
              : base(adornedElement)
            {

            }

            public Point Position
            {
                get => _position;
                set
                {
                    _position = value;
                }
            }

            protected override int VisualChildrenCount
            {
                get { return 1; }
            }

            /// <summary>
            /// Swaps visual children so that the replaced child is detached and the new one is
            /// parented to the adorner.
            /// </summary>
            public FrameworkElement Child
            {
                get { return _child; }
                set
                {
                    if (_child != null)
                        RemoveVisualChild(_child);
                    _child = value;
                    if (_child != null)
                        AddVisualChild(_child);
                }
            }

            protected override Visual GetVisualChild(int index)
            {
                if (index != 0) throw new ArgumentOutOfRangeException();
                return _child;
            }

            /// <summary>
            /// The child is measured against the full constraint and its desired size becomes the
            /// adorner's.
            /// </summary>
            protected override Size MeasureOverride(Size constraint)
            {
                _child.Measure(constraint);
                return (_child.DesiredSize);
            }

            protected override Size ArrangeOverride(Size finalSize)
            {
                // Arranges the child at Position with the whole final size and reports the child's
                // actual size back.
                _child.Arrange(new Rect(Position, finalSize));
                return (new Size(_child.ActualWidth, _child.ActualHeight));
            }
        }
    }
}
