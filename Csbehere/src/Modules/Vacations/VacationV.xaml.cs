using System.Windows;
using System.Windows.Controls;

namespace Csbehere.Modules.Vacations
{
    /// <summary>
    /// Interaction logic for VacationV.xaml
    /// </summary>
    public partial class VacationV : UserControl
    {
        public VacationV()
        {
            // Loads the XAML only; the DataContext is inherited from VacationWindowV, which sets
            // it to the view model.
            InitializeComponent();
        }
    }
}
