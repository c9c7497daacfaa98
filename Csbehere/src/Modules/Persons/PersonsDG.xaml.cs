using System.Windows.Controls;

namespace Csbehere.Modules.Persons
{
    /// <summary>
    /// The persons grid with its statistics line; PersonsV hands DGAndStats.InnerGrid to its VM.
    /// </summary>
    public partial class PersonsDG : UserControl
    {
        public PersonsDG()
        {
            InitializeComponent();
            // Merge and mass change act on the selection that SelectItemsCommand hands to the view model.
            DGAndStats.InnerGrid.SelectionChanged += (s, e) => (DataContext as PersonsVM)?.SelectItemsCommand.Execute(DGAndStats.InnerGrid.SelectedItems);
        }
    }
}
