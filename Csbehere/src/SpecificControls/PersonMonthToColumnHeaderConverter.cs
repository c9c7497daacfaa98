/*
 * Turns a sequence of PersonMonth objects into a list of (label, DataTemplate) pairs, one per
 * person, in input order. Each template builds its visuals against a GridDayRowVM row and picks
 * that person's entries out of the row's dictionaries by personid, so one row object serves every
 * person's template.
 */
using Csbehere.Data.Other;
using Csbehere.Modules.MonthOverview;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Csbehere.SpecificControls
{
    public class PersonMonthToColumnHeaderConverter : IValueConverter
    {
        /// <summary>
        /// The label is the person's name followed by the rounded total time in parentheses.
        /// </summary>
        private static Tuple<string, DataTemplate> createPersonDayTemplate(PersonMonth p)
        {
            var ret = new FrameworkElementFactory(typeof(PersonDayVisualHost));
            // This is an indexer path into the row's dictionary, so for personid 7 it reads
            // dayPresences[7].
            ret.SetBinding(FrameworkElement.DataContextProperty, new Binding($"{nameof(GridDayRowVM.dayPresences)}[{p.Person.personid}]"));
            ret.SetValue(FrameworkElement.WidthProperty, 288d);
            ret.SetValue(FrameworkElement.MinHeightProperty, 25d);
            ret.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);

            // Tag receives the SelectedItems of the nearest ancestor DataGrid, which is found when
            // the element sits in the visual tree.
            var dg = new Binding(nameof(DataGrid.SelectedItems));
            dg.RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor) {
                AncestorType = typeof(DataGrid) };
            ret.SetBinding(FrameworkElement.TagProperty, dg);
            
            var balance = new FrameworkElementFactory(typeof(TextBlock));
            balance.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Right);
            balance.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            balance.SetBinding(TextBlock.TextProperty, new Binding($"{nameof(GridDayRowVM.balance)}[{p.Person.personid}]"));

            // The Grid defines no rows or columns, so the right-aligned balance text overlays the
            // day host in a single cell.
            var attach = new FrameworkElementFactory(typeof(Grid));
            attach.AppendChild(ret);
            attach.AppendChild(balance);
            var template = new DataTemplate(typeof(PersonDayVM));
            template.VisualTree = attach;
            return new Tuple<string, DataTemplate>($"{p.Person.firstnamelastname} ({p.TotalTimeRounded})", template);
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => ((IEnumerable<PersonMonth>)value).Select(pm => createPersonDayTemplate(pm)).ToList();

        /// <summary>
        /// The conversion is one-way, and converting back always throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }

    /// <summary>
    /// Holds one day of the grid, where dayPresences and balance are keyed by personid.
    /// </summary>
    public class GridDayRowVM
    {
        public Dictionary<int, PersonDayVM> dayPresences { get; set; }
        public Dictionary<int, string> balance { get; set; }
        public DateTime day { get; set; }
    }
}
