/*
 * Shows a modal dialog for picking people from a tree view model built from the given filter and
 * check options. On OK it returns the ids of the people checked in that model.
 */
using JalnoTro;
using Csbehere.SpecificControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;

namespace Csbehere.Dialogs
{
    /// <summary>
    /// Interaction logic for SelectPersons.xaml
    /// </summary>
    public partial class SelectPersons : Window
    {
        public SelectPersons()
        {
            InitializeComponent();
        }

        private void OK_click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        public bool Execute(Expression<Func<person, bool>> personfilter,
            bool acheckwithdutyonly, bool acheckpresentonly, bool acheckallitems,
            IEnumerable<GroupingDef> additionalgroupings, out int[] persons)
        {
            PersonGroupByTreeVM pvm = new PersonGroupByTreeVM(null, null, null, null, personfilter,
                acheckwithdutyonly, acheckpresentonly, acheckallitems, additionalgroupings);

            DataContext = pvm;

            if (ShowDialog() == true)
            {
                // Each checked person becomes its personid; a null entry throws instead of giving
                // a partial array.
                persons = pvm.CheckedPeople.Select(
                    p => (p ?? throw new InvalidOperationException("returned null person?!")).personid)
                    .ToArray();
                return true;
            }
            else
            {
                // On Cancel or close, the caller gets null ids and false.
                persons = null;
                return false;
            }
        }
    }
}
