using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.CommonControls
{
    /// <summary>
    /// A printable document of a grid: its title and the rows of a view in the given columns.
    /// </summary>
    public class GenericReportV : UserControl
    {
        readonly TextBlock _title = new TextBlock { FontSize = 16, Margin = new Thickness(4) };
        readonly DataGrid _grid = new DataGrid { AutoGenerateColumns = false, IsReadOnly = true };

        public GenericReportV()
        {
            var print = new Button { Content = "Tisk", Margin = new Thickness(4), HorizontalAlignment = HorizontalAlignment.Left };
            print.Click += (s, e) =>
            {
                var dlg = new PrintDialog();
                if (dlg.ShowDialog() == true)
                    dlg.PrintVisual(_grid, _title.Text);
            };
            var panel = new DockPanel();
            DockPanel.SetDock(_title, Dock.Top);
            DockPanel.SetDock(print, Dock.Top);
            panel.Children.Add(_title);
            panel.Children.Add(print);
            panel.Children.Add(_grid);
            Content = panel;
        }

        public void InitReport(string title, ICollectionView view, IEnumerable<ColumnInfo> columns)
        {
            _title.Text = title;
            _grid.Columns.Clear();
            // Columns without a plain binding (templates, checkboxes without one) cannot be printed as text.
            foreach (var c in columns.Where(c => c.Binding != null))
                _grid.Columns.Add(new DataGridTextColumn { Header = c.Header, Binding = c.Binding, Width = c.Width > 0 ? new DataGridLength(c.Width) : DataGridLength.Auto });
            _grid.ItemsSource = view;
        }
    }
}
