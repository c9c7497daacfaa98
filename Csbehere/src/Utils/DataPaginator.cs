/*
 * Splits a list of three-text rows into fixed-size printable pages, repeating the first row as a
 * header on every page. The constructor works out the usable area inside the margins. MeasureRows
 * then measures each row's height and calls CreatePage repeatedly; each call fills one grid until
 * the next row would overflow and returns where the next page starts. GetPage later places a
 * prebuilt grid into a full-page container shifted by the margins. All pages are built eagerly in
 * the constructor, so PageCount is fixed from then on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Csbehere.Utils
{
    /// <summary>
    /// https://stackoverflow.com/questions/3303035/wpf-and-grid-pagination/4235411#4235411
    /// </summary>
    public class DataPaginator : DocumentPaginator
    {
        private Size _pageSize;
        private Size _safePageSize;
        private Thickness _margin;
        private List<Tuple<string,string,string>> _data;
        private List<double> row_sizes;
        private double headerHeight;
        private List<Grid> gridPages;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pageSize">velikost stránky v jednotkách 1/96 inch; A4 Portrait má rozměr přibližně 794x1122</param>
        /// <param name="margin">okraje k textu na stránce</param>
        /// <param name="data">pole trojic textů; první trojice je záhlaví</param>
        public DataPaginator(Size pageSize, Thickness margin, List<Tuple<string, string, string>> data)
        {
            _pageSize = pageSize;
            _data = data;
            // Usable area is the page minus the margins, e.g. 794x1122 with 50 on every side gives
            // 694x1022; margins larger than the page make a negative Size, which the Size
            // constructor rejects with an ArgumentException.
            _safePageSize = new Size(
                pageSize.Width - margin.Left - margin.Right, 
                pageSize.Height - margin.Top - margin.Bottom);
            _margin = margin;
            // Pagination happens here, once; later calls only read the finished grids.
            MeasureRows();
        }
        private void MeasureRows()
        {
            // Index i holds the height of _data[i], so index 0 is the header.
            row_sizes = new List<double>();
            var g = new Grid();
            g.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            // Three equal star columns split the usable width into thirds, so each cell wraps at
            // one third of it.
            g.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            g.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            g.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            var t1 = new TextBlock { TextWrapping = TextWrapping.Wrap, FontSize = 14 };
            var t2 = new TextBlock { TextWrapping = TextWrapping.Wrap, FontSize = 14 };
            var t3 = new TextBlock { TextWrapping = TextWrapping.Wrap, FontSize = 14 };
            g.Children.Add(t1);
            g.Children.Add(t2);
            g.Children.Add(t3);
            Grid.SetColumn(t1, 0);
            Grid.SetColumn(t2, 1);
            Grid.SetColumn(t3, 2);
            for (int i = 0; i < _data.Count; i++)
            {
                t1.Text = _data[i].Item1;
                t2.Text = _data[i].Item2;
                t3.Text = _data[i].Item3;
                // The grid is in no visual tree, so Measure and Arrange must be called by hand
                // before ActualHeight holds a value.
                g.Measure(_safePageSize);
                g.Arrange(new Rect(new System.Windows.Point(0, 0), _safePageSize));
                // A row's height is that of its tallest wrapped cell, because all three cells
                // share the grid's single row.
                row_sizes.Add(g.ActualHeight);
                if (i == 0)
                    headerHeight = g.ActualHeight;
            }
            gridPages = new List<Grid>();
            // Data rows start at 1 because row 0 is the header. With zero or one entries in _data,
            // no page is made and PageCount is 0.
            for(int i = 1; i<_data.Count;)
                i = CreatePage(i);
        }
        private int CreatePage(int from)
        {
            var g = new Grid();
            g.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            g.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            g.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            g.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            // Row 0 of every page repeats _data[0] as the header.
            var t1 = new TextBlock { Text = _data[0].Item1, TextWrapping = TextWrapping.Wrap };
            var t2 = new TextBlock { Text = _data[0].Item2, TextWrapping = TextWrapping.Wrap };
            var t3 = new TextBlock { Text = _data[0].Item3, TextWrapping = TextWrapping.Wrap };
            g.Children.Add(t1);
            g.Children.Add(t2);
            g.Children.Add(t3);
            Grid.SetColumn(t1, 0);
            Grid.SetColumn(t2, 1);
            Grid.SetColumn(t3, 2);
            g.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            // Worked case: usable height 100, and height 50 after the first data row; a next row
            // of 30 fits (80 < 100), but a following row of 30 does not (110), so that page holds
            // the header and two rows.
            int i = from;
            // g.ActualHeight is only updated by the Arrange call at the end of each pass, so each
            // check uses the height so far. The first row is always placed, so a row taller than
            // the whole page gets a page of its own.
            for (; i < _data.Count && (i == from || g.ActualHeight + row_sizes[i] < _safePageSize.Height) ; i++)
            {
                g.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                var t11 = new TextBlock { Text = _data[i].Item1, TextWrapping = TextWrapping.Wrap };
                var t22 = new TextBlock { Text = _data[i].Item2, TextWrapping = TextWrapping.Wrap };
                var t33 = new TextBlock { Text = _data[i].Item3, TextWrapping = TextWrapping.Wrap };
                g.Children.Add(t11);
                g.Children.Add(t22);
                g.Children.Add(t33);
                Grid.SetColumn(t11, 0);
                Grid.SetColumn(t22, 1);
                Grid.SetColumn(t33, 2);
                // Data row i goes to grid row i - from + 1, because row 0 is the header; e.g. from
                // 5 puts row 5 in grid row 1.
                Grid.SetRow(t11, i - from + 1);
                Grid.SetRow(t22, i - from + 1);
                Grid.SetRow(t33, i - from + 1);
                g.Measure(_safePageSize);
                g.Arrange(new Rect(new System.Windows.Point(0, 0), _safePageSize));
            }
            gridPages.Add(g);
            // Returns the first row not placed. At least one row is placed per call, so the
            // caller's loop always advances and ends.
            return i;
        }
        public override DocumentPage GetPage(int pageNumber)
        {
            var tg = new TransformGroup();
            // Shifts the content by the left and top margins, so it lands inside the content box
            // given to DocumentPage.
            tg.Children.Add(new TranslateTransform(_margin.Left, _margin.Top));

            var grid = new Grid
            {
                Width = _pageSize.Width,
                Height = _pageSize.Height,
                RenderTransform = tg,
                Background = System.Windows.Media.Brushes.LightGray,
            };
                // An element can have only one parent, so a grid still attached to a container
                // from an earlier GetPage call for the same page is detached first; otherwise
                // adding it again would throw.
                var oldParent = gridPages[pageNumber].Parent as Panel;
                if (oldParent != null)
                    oldParent.Children.Remove(gridPages[pageNumber]);
                grid.Children.Add(gridPages[pageNumber]);
                grid.Measure(_safePageSize);
                grid.Arrange(new Rect(new System.Windows.Point(0, 0), _safePageSize));

            // The full page is the bleed box, and the margin-shifted usable area is the content
            // box.
            return new DocumentPage(grid, _pageSize,
                new Rect(new System.Windows.Point(), _pageSize), new Rect(new System.Windows.Point(_margin.Left, _margin.Top), _safePageSize));
        }

        public override Size PageSize
        {
            //použije se pro výpočet velikosti stránek
            get { return _pageSize; }
            // Pages were already split using the constructor's size; setting this changes only the
            // size GetPage uses for later pages.
            set { _pageSize = value; }
        }

        public override bool IsPageCountValid
        {
            get { return true; }
        }

        public override int PageCount
        {
            // A pageNumber outside 0..PageCount-1 makes GetPage throw from the list indexer.
            get { return gridPages.Count; }
        }

        public override IDocumentPaginatorSource Source
        {
            get { return null; }
        }
    }
}
