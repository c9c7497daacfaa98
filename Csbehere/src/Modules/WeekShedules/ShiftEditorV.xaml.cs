/*
 * Two Execute overloads share this dialog: one edits a fixed shift (start, end, hours), the other
 * a floating shift (ranges for start and end, hours, standard start). Each overload sets its own
 * view model as DataContext, and OK_Click reads isok from whichever model is set.
 */
using System;
using System.Windows;
using JalnoTro;

namespace Csbehere.Modules.WeekShedules
{
    /// <summary>
    /// Dialog editing one shift; Execute shows it over the given values and writes them back only
    /// when the user confirms valid times.
    /// </summary>
    public partial class ShiftEditorV : Window
    {
        public ShiftEditorV()
        {
            InitializeComponent();
            // Owner is null when there is no application or main window, and the dialog then opens
            // unowned.
            Owner = Application.Current?.MainWindow;
        }

        public bool Execute(ref EnumDay day, ref TimeSpan from, ref TimeSpan to, ref decimal hours)
        {
            var vm = new ShiftEditorVMSimple(day, from, to, hours);
            DataContext = vm;
            // Cancel or closing the window gives false or null here, so the ref arguments keep
            // their incoming values.
            if (ShowDialog() != true) return false;
            day = vm.day; from = vm.datetimefrom; to = vm.datetimeto; hours = vm.hours;
            return true;
        }

        public bool Execute(ref EnumDay day, ref TimeSpan minfrom, ref TimeSpan maxfrom, ref TimeSpan minto, ref TimeSpan maxto, ref decimal hours, ref TimeSpan standardfrom)
        {
            var vm = new ShiftEditorVMFloating(day, minfrom, maxfrom, minto, maxto, hours, standardfrom);
            DataContext = vm;
            if (ShowDialog() != true) return false;
            day = vm.day; minfrom = vm.mindatetimefrom; maxfrom = vm.maxdatetimefrom; minto = vm.mindatetimeto;
            maxto = vm.maxdatetimeto; hours = vm.hours; standardfrom = vm.standarddatetimefrom;
            return true;
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // The type of DataContext tells which overload opened the dialog.
            bool ok = DataContext is ShiftEditorVMFloating f ? f.isok : ((ShiftEditorVMSimple)DataContext).isok;
            if (!ok)
            {
                MessageBox.Show("Zadané časy směny nejsou platné.");
                return;
            }
            DialogResult = true;
        }
    }
}
