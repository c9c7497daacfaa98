/*
 * Edits the single parameter of a scheduled job that deletes old job history: a day count kept as
 * text. The view creates its view model once, on the first Loaded event, and then detaches the
 * handler. Validation reports an error whenever the text is not an integer.
 */
using MilaLio.Scheduling;
using MilaLio.Scheduling.Jobs;
using System.Collections.Generic;

namespace Csbehere.Modules.Scheduling.Jobs
{
    /// <summary>
    /// Interaction logic for DeleteJobHistoryJobV.xaml
    /// </summary>
    [JobMetadata(
        DisplayName = "Smazat staré protokoly akcí",
        JobType = typeof(DeleteJobHistoryJob))]
    public partial class DeleteJobHistoryJobV
    {
        public DeleteJobHistoryJobV()
        {
            InitializeComponent();
            Loaded += DeleteJobHistoryJobV_Loaded;
        }

        private void DeleteJobHistoryJobV_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.DataContext = new DeleteJobHistoryJobVM();
            this.Loaded -= DeleteJobHistoryJobV_Loaded;
        }
    }

    class DeleteJobHistoryJobVM : AJobVMBase
    {
        string _daycount;

        public override IEnumerable<string> ValidationErrors
        {
            get
            {
                int x;

                // Any text that int.TryParse accepts passes, including zero or a negative number.
                // Empty text or a value such as "abc" yields the error.
                if (!int.TryParse(DayCount, out x)) yield return "Parametr 'Smazat starší než' je povinný";
            }
        }
        [JobParam(ParameterName = "daycount")]
        public string DayCount
        {
            get { return _daycount; }
            set { SetProperty(ref _daycount, value); }
        }
    }
}
