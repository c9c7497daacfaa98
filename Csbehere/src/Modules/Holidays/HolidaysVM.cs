/*
 * Supplies the holiday list for the table view. It loads every holiday from a short-lived context
 * with its activity included. Deletion asks a Yes/No question built from a localized format with
 * the selected names.
 */
using JalnoTro;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.Modules.Holidays
{
    internal class HolidaysVM : TableVMBase<holiday, HolidayV, HolidayVM>
    {
        public HolidaysVM(DataGrid maingrid) : base(maingrid)
        {
        }

        protected override void FillItems()
        {
            using (CsbehereDbContext dbctx = new CsbehereDbContext()) {
                // The rows are sorted by timefrom, not by dt. The activity is included because the
                // context is disposed right after loading.
                Items = new ObservableCollection<holiday>(dbctx.holidays.Include(h=>h.activity).OrderBy(h => h.timefrom));
            }
        }

        protected override string GenericTitle => Properties.Labels.Svatky;

        /// <summary>
        /// The selected names are joined with ", " into the format's first placeholder; only Yes
        /// returns true.
        /// </summary>
        protected override bool DeleteWarning() => MessageBox.Show(string.Format(Properties.Labels.OpravduOdstranitSvatek, string.Join(", ", SelectedItemsTyped.Select(i => i.name))), Properties.Labels.OdstraneniSvatku, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes;
    }
}
