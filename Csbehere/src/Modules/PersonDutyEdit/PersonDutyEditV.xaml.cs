/*
 * Shows a modal dialog for editing a person duty. Edit wraps the duty and the selectable schedules
 * and templates in a PersonDutyEditVM and sets it as the DataContext. It then returns the result
 * of ShowDialog. The OK button sets DialogResult, which closes the dialog.
 */
using System.Collections.Generic;

namespace Csbehere.Modules.PersonDutyEdit
{
    /// <summary>
    /// Interaction logic for PersonDutyEditV.xaml
    /// </summary>
    public partial class PersonDutyEditV
    {
        public PersonDutyEditV()
        {
            InitializeComponent();
        }

        /// <summary>
        /// In WPF, setting DialogResult on a modal window closes it and makes ShowDialog return
        /// true.
        /// </summary>
        private void Ok_Click(object sender, System.Windows.RoutedEventArgs e) => DialogResult = true;

        public static bool? Edit(JalnoTro.personduty pd, IEnumerable<JalnoTro.weekschedule> weekschedules, IEnumerable<JalnoTro.advancedschedule> advancedschedules, IEnumerable<JalnoTro.persondutytemplate> persondutytemplates)
        {
            var vm = new PersonDutyEditVM(weekschedules, advancedschedules, persondutytemplates)
            {
                pd = pd
            };

            var dlg = new PersonDutyEditV()
            {
                DataContext = vm
            };

            // Blocks until the window closes. The result is true only through Ok_Click and false
            // for any other close.
            var r = dlg.ShowDialog();

            return r;
        }

    }
}
