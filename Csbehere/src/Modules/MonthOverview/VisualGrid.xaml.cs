/*
 * Draws a repeating grid under other elements by describing one cell: its size and the lines along
 * its bottom and right edges. A change to ColumnCount, RowCount or the control's size runs
 * CalculateViewport. That method divides the actual size by the counts, moves the two shared line
 * geometries in place and rebuilds Viewport. It then raises notifications for Lines and Viewport.
 * GridThickness is applied separately to the top and left edges of TopLeftBorder.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Csbehere.Modules.MonthOverview
{
    /// <summary>
    /// Zakreslení mřížky pod prvky jako je rok či výkaz
    /// </summary>
    public partial class VisualGrid : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Počet sloupců mřížky
        /// </summary>
        public static readonly DependencyProperty ColumnCountProperty = DependencyProperty.Register(nameof(ColumnCount), typeof(int), typeof(VisualGrid),
            new PropertyMetadata(1, CellCountChanged));

        /// <summary>
        /// Počet sloupců mřížky
        /// </summary>
        public int ColumnCount
        {
            get
            {
                return (int) GetValue(ColumnCountProperty);
            }

            set
            {
                SetValue(ColumnCountProperty, value);
            }
        }

        /// <summary>
        /// Počet řádků mřížky
        /// </summary>
        public static readonly DependencyProperty RowCountProperty = DependencyProperty.Register(nameof(RowCount), typeof(int), typeof(VisualGrid),
            new PropertyMetadata(1, CellCountChanged));

        /// <summary>
        /// Počet řádků mřížky
        /// </summary>
        public int RowCount
        {
            get
            {
                return (int) GetValue(RowCountProperty);
            }

            set
            {
                SetValue(RowCountProperty, value);
            }
        }

        /// <summary>
        /// Tloušťka čáry
        /// </summary>
        public static readonly DependencyProperty GridThicknessProperty = DependencyProperty.Register(nameof(GridThickness), typeof(double), typeof(VisualGrid),
            new PropertyMetadata(1d, ThicknessChanged));

        /// <summary>
        /// Tloušťka čáry
        /// </summary>
        public double GridThickness
        {
            get
            {
                return (double) GetValue(GridThicknessProperty);
            }

            set
            {
                SetValue(GridThicknessProperty, value);
            }
        }

        private static void ThicknessChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is VisualGrid vg)
            {
                // Only the top and left edges get the new width. Right and bottom stay at zero, so
                // the cell lines supply the remaining edges.
                vg.TopLeftBorder.BorderThickness = new Thickness((double) e.NewValue, (double) e.NewValue, 0, 0);
            }
            else
            {
                // The callback only accepts a VisualGrid as its target.
                throw new System.InvalidOperationException("Unexpected dependency property type");
            }
        }

        /// <summary>
        /// Barva čáry
        /// </summary>
        public static readonly DependencyProperty GridBrushProperty = DependencyProperty.Register(nameof(GridBrush), typeof(Brush), typeof(VisualGrid),
            new PropertyMetadata(Brushes.Black));

        /// <summary>
        /// Barva čáry
        /// </summary>
        public Brush GridBrush
        {
            get
            {
                return (Brush) GetValue(GridBrushProperty);
            }

            set
            {
                SetValue(GridBrushProperty, value);
            }
        }

        private static void CellCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is VisualGrid vg)
            {
                // Both counts share this callback, so a change to either resizes the cell right
                // away.
                vg.CalculateViewport();
            }
            else
            {
                throw new System.InvalidOperationException("Unexpected dependency property type");
            }
        }

        /// <summary>
        /// Rozměry buňky
        /// </summary>
        public Rect Viewport { get { return _viewport; } }
        /// <summary>
        /// Holds zero position and size until CalculateViewport first runs.
        /// </summary>
        private Rect _viewport;

        /// <summary>
        /// Čáry pro zobrazení mřížky
        /// </summary>
        public GeometryGroup Lines { get { return _lines; } }
        private GeometryGroup _lines;
        /// <summary>
        /// These two segments are the only children of _lines. CalculateViewport moves them in
        /// place instead of replacing them.
        /// </summary>
        private LineGeometry _horizontalLine, _verticalLine; //>Proměnné pro tvorbu čar
        
        /// <summary>
        /// Výchozí konstruktor
        /// </summary>
        public VisualGrid()
        {
            _lines = new GeometryGroup();
            // Until the first size change the cell is a 100 by 100 placeholder, with lines on its
            // bottom and right edges.
            _horizontalLine = new LineGeometry(new Point(0, 100), new Point(100, 100));
            _verticalLine = new LineGeometry(new Point(100, 0), new Point(100, 100));
            _lines.Children.Add(_horizontalLine);
            _lines.Children.Add(_verticalLine);

            // The lines are added before InitializeComponent, so markup that reads Lines while
            // loading finds both segments.
            InitializeComponent();
            SizeChanged += VisualGrid_SizeChanged;
        }

        private void VisualGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            CalculateViewport();
        }

        /// <summary>
        /// Přepočítání rozměrů mřížky
        /// </summary>
        public void CalculateViewport()
        {
            // Each cell is the actual size divided by the counts. A 700 by 300 control with 7
            // columns and 3 rows gives a 100 by 100 cell. A count of zero produces an infinite
            // size rather than an exception.
            var sz = new Point(this.ActualWidth / ColumnCount, this.ActualHeight / RowCount);

            // The horizontal segment runs along the bottom edge of the cell, from (0, height) to
            // (width, height).
            _horizontalLine.StartPoint = new Point(0, sz.Y);
            _horizontalLine.EndPoint = new Point(sz.X, sz.Y);
            // The vertical segment runs along the right edge of the cell, from (width, 0) to
            // (width, height).
            _verticalLine.StartPoint = new Point(sz.X, 0);
            _verticalLine.EndPoint = new Point(sz.X, sz.Y);

            _viewport = new Rect(0, 0, sz.X, sz.Y);
            // The Lines and Viewport references stay the same, so these notifications are raised
            // explicitly for bindings to read them again.
            RaisePropertyChanged(nameof(Lines));
            RaisePropertyChanged(nameof(Viewport));
        }

        /// Dynamická vazba
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
