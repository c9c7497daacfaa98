/*
 * Lists the given persons with the first one preselected. OK sets a true dialog result only while
 * a person is selected, otherwise the dialog stays open. Callers then merge every other entry of
 * Items into MainPerson.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using JalnoTro;

namespace Csbehere.Modules.Persons
{
    /// <summary>
    /// Asks which of the chosen persons the others are merged into.
    /// </summary>
    public partial class MergePersonDialog : Window
    {
        public MergePersonDialog(IEnumerable<person> people)
        {
            Items = people.ToList();
            InitializeComponent();
            PeopleList.SelectedIndex = 0;
        }

        public List<person> Items { get; }

        public person MainPerson => (person)PeopleList.SelectedItem;

        private void OK_click(object sender, RoutedEventArgs e)
        {
            if (MainPerson != null)
                DialogResult = true;
        }
    }
}
