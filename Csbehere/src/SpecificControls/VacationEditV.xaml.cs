using System.Windows.Controls;
using System.Windows.Data;

namespace Csbehere.SpecificControls
{
    /// <summary>
    /// One person's absences as VacationEditVM offers them: those of the chosen interval, with the
    /// commands to add, edit and delete one.
    /// </summary>
    public partial class VacationEditV : UserControl
    {
        public VacationEditV()
        {
            InitializeComponent();
            // The view model raises FilterDate when a bound of the interval changes; the list is
            // then filtered anew.
            DataContextChanged += (s, e) =>
            {
                if (e.NewValue is VacationEditVM vm)
                    vm.PropertyChanged += (o, a) => { if (a.PropertyName == nameof(VacationEditVM.FilterDate)) ((CollectionViewSource)Resources["vacations"]).View.Refresh(); };
            };
        }

        private void Vacations_Filter(object sender, FilterEventArgs e) => e.Accepted = ((VacationEditVM)DataContext).FilterDate(e.Item);
    }
}
