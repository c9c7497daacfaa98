using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Csbehere.Modules.Scheduling.Quartz;
using JalnoTro;
using Lantavex.Base;
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;

namespace Csbehere.Modules.Scheduling
{
    /// <summary>
    /// Registers the scheduled jobs overview under operations, for full and read-only access.
    /// </summary>
    class SchedulerModuleInfo : ModuleInfoAttribute
    {
        public SchedulerModuleInfo() : base("Scheduler", TreePositions.Provoz, "Plánovač úloh", AccessLevelNames.FullAndReadOnly, (Dictionary<string, string>)null) { }
    }

    [SchedulerModuleInfo]
    public partial class SchedulerV : UserControl
    {
        public SchedulerV()
        {
            InitializeComponent();
            DataContext = new SchedulerVM();
        }
    }

    /// <summary>
    /// Lists the jobs stored in the Quartz job store with their triggers. The client's scheduler
    /// is built over the database on first use and never started, so it only reads the store.
    /// </summary>
    public class SchedulerVM : VMBase, IModuleWithAccessControl
    {
        /// <summary>
        /// A person holding the scheduler read-only ("Jen čtení") sees the jobs and their triggers, and makes or opens none.
        /// </summary>
        public IEnumerable<short> AccessLevels { set { readOnly = !value.Contains(AccessLevelNames.Full); } }
        private bool readOnly;

        private List<QuartzJob> _jobs;
        private QuartzJob _selectedJob;

        public List<QuartzJob> Jobs { get => _jobs; private set => SetProperty(ref _jobs, value); }
        public QuartzJob SelectedJob { get => _selectedJob; set => SetProperty(ref _selectedJob, value); }
        public RelayCommand Refresh => new RelayCommand(Load);
        public RelayCommand NewJob => new RelayCommand(() => DocumentManager.FindOrCreateDocument_EDC<JobV, JobVM>(() => new JobVM()), () => !readOnly);
        public RelayCommand OpenJob => new RelayCommand(() =>
        {
            var job = SelectedJob;
            DocumentManager.FindOrCreateDocument_EDC<JobV, JobVM>(vm => job.Key.Equals(vm.CurrentItem.Key), null, () => new JobVM(job));
        }, () => !readOnly && SelectedJob != null);

        public SchedulerVM()
        {
            Load();
        }

        private void Load()
        {
            if (QuartzScheduler.Current == null)
                QuartzScheduler.BuildScheduler(null, CsbehereDbContext.SqlConnectionString);
            Jobs = QuartzScheduler.Current.GetJobGroupNames().Result
                .SelectMany(g => new QuartzJobGroup(g).Jobs)
                .OrderBy(j => j.Group.Name).ThenBy(j => j.Name).ToList();
        }
    }
}
