/*
 * Edits one scheduled job and writes it to both the database and the Quartz store. JobItem holds
 * the edited state: the job key, the stored job data and type, the friendly name, the action with
 * its editor view model, and the triggers. JobVM either starts empty or loads a QuartzJob, taking
 * the name and notify flag from the scheduledjob row whose id is the key name. On save it
 * validates, writes the row, and replaces the Quartz job as a whole. The triggers are then
 * rescheduled under fresh numbered keys, and JobItem is pointed at the new job.
 */
using Csbehere.Modules.Scheduling.Quartz;
using JalnoTro;
using Lantavex.Base;
using Lantavex.UI.Generic;
using MilaLio.Scheduling;
using Quartz;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Csbehere.Modules.Scheduling
{
    /// <summary>
    /// One scheduled job being edited: its scheduledjob row (the Quartz job key name is its id), its
    /// action with the action editor's view model, and its triggers.
    /// </summary>
    public class JobItem : VMBase
    {
        private string _friendlyName;
        private bool _notifyIfFailed;
        private JobAction _action;
        /// <summary>
        /// The action editor's view model; a stored job's parameters are loaded into it when it is
        /// set.
        /// </summary>
        private object _actionDCtx;

        /// <summary>
        /// Null for a job not saved yet; DoSave then adds a new row instead of finding the existing
        /// one.
        /// </summary>
        public JobKey Key { get; set; }
        public JobDataMap StoredData { get; set; }
        public Type StoredType { get; set; }
        public string FriendlyName { get => _friendlyName; set => SetProperty(ref _friendlyName, value); }
        public bool NotifyIfFailed { get => _notifyIfFailed; set => SetProperty(ref _notifyIfFailed, value); }
        public JobAction Action { get => _action; set => SetProperty(ref _action, value); }
        public ObservableCollection<TriggerVM> Triggers { get; } = new ObservableCollection<TriggerVM>();

        /// <summary>
        /// Set by the action editor (ExtraPropertiesTemplateSelector); a stored job fills it with its parameters.
        /// </summary>
        public object ActionDCtx
        {
            get => _actionDCtx;
            set
            {
                // Parameters load only when the value actually changes and the chosen action still
                // has the stored job's type, so switching to another action gives an empty editor.
                if (SetProperty(ref _actionDCtx, value) && StoredData != null && Action?.JobType == StoredType)
                    (value as IPersistableModel)?.LoadFrom(StoredData);
            }
        }
    }

    /// <summary>
    /// Editor of one scheduled job, opened from SchedulerV; saving writes the scheduledjob row and
    /// the job with its triggers into the Quartz store.
    /// </summary>
    public class JobVM : VMBase
    {
        private JobState _state;
        private TriggerVM _selectedTrigger;

        public JobItem CurrentItem { get; } = new JobItem();
        public JobState State { get => _state; private set => SetProperty(ref _state, value); }
        public TriggerVM SelectedTrigger { get => _selectedTrigger; set => SetProperty(ref _selectedTrigger, value); }
        public IEnumerable<JobAction> Actions => JobActions.Actions;
        public IEnumerable<ScheduleType> ScheduleTypes => Enum.GetValues(typeof(ScheduleType)).Cast<ScheduleType>();
        public Dictionary<IntervalUnit, string> IntervalUnits => QuartzScheduler.IntervalUnits;
        public string TabTitle => "Úloha: " + CurrentItem.FriendlyName;

        /// <summary>
        /// Each getter builds a new command; adding a trigger also selects it.
        /// </summary>
        public RelayCommand AddTrigger => new RelayCommand(() => CurrentItem.Triggers.Add(SelectedTrigger = new TriggerVM()));
        public RelayCommand RemoveTrigger => new RelayCommand(() => CurrentItem.Triggers.Remove(SelectedTrigger), () => SelectedTrigger != null);
        /// <summary>
        /// After a failed load, Save stays disabled, so a job that could not be read is not stored
        /// again from this editor.
        /// </summary>
        public RelayCommand Save => new RelayCommand(DoSave, () => State != JobState.LoadingFailed);

        public JobVM()
        {
            State = JobState.New;
        }

        public JobVM(QuartzJob job)
        {
            CurrentItem.Key = job.Key;
            try
            {
                var detail = job.Detail;
                using (var ctx = new CsbehereDbContext())
                {
                    // The key name is the row id; for example, "12" finds row 12. A missing row
                    // falls back to the Quartz description and to no failure notice.
                    var row = ctx.scheduledjobs.Find(int.Parse(job.Key.Name));
                    CurrentItem.FriendlyName = row?.friendlyname ?? detail.Description;
                    CurrentItem.NotifyIfFailed = row?.notifyiffailed ?? false;
                }
                CurrentItem.StoredData = detail.JobDataMap;
                CurrentItem.StoredType = detail.JobType;
                CurrentItem.Action = JobActions.Actions.FirstOrDefault(a => a.JobType == detail.JobType);
                foreach (var t in job.Triggers) CurrentItem.Triggers.Add(new TriggerVM(t.Key));
                // With no action matching the job type the load fails; a job with no next fire
                // time is Expired; otherwise it is OK.
                State = CurrentItem.Action == null ? JobState.LoadingFailed : job.NextFireTime == null ? JobState.Expired : JobState.OK;
            }
            catch (Exception)
            {
                // Any exception, including a key name that is not a number, also leaves the editor
                // in LoadingFailed.
                State = JobState.LoadingFailed;
            }
        }

        private IEnumerable<string> ValidationErrors()
        {
            if (string.IsNullOrWhiteSpace(CurrentItem.FriendlyName)) yield return "Název úlohy je povinný";
            // Without an action the remaining checks are skipped, because the action editor and
            // its errors depend on the chosen action.
            if (CurrentItem.Action == null) { yield return "Vyberte akci"; yield break; }
            if (CurrentItem.ActionDCtx is AJobVMBase avm)
                foreach (var e in avm.ValidationErrors) yield return e;
            if (CurrentItem.Triggers.Any(t => !t.Validate())) yield return "Některý spouštěč není správně zadán";
        }

        private void DoSave()
        {
            var errors = ValidationErrors().ToList();
            if (errors.Any())
            {
                MessageBox.Show(string.Join(Environment.NewLine, errors));
                return;
            }
            using (var ctx = new CsbehereDbContext())
            {
                // For a new job the row is added, and its id, read after SaveChanges, names the
                // Quartz job.
                var row = CurrentItem.Key == null ? ctx.scheduledjobs.Add(new scheduledjob()) : ctx.scheduledjobs.Find(int.Parse(CurrentItem.Key.Name));
                row.friendlyname = CurrentItem.FriendlyName;
                row.notifyiffailed = CurrentItem.NotifyIfFailed;
                ctx.SaveChanges();
                var key = new JobKey(row.scheduledjobid.ToString(), QuartzScheduler.DefaultGroupName);
                // StoreDurably keeps the job stored even while it has no triggers.
                var detail = JobBuilder.Create(CurrentItem.Action.JobType).WithIdentity(key)
                    .WithDescription(CurrentItem.FriendlyName).StoreDurably().Build();
                (CurrentItem.ActionDCtx as IPersistableModel)?.SaveTo(detail.JobDataMap);
                // A job is stored again as a whole, so triggers removed in the editor go with the old one.
                if (CurrentItem.Key != null) QuartzScheduler.Current.DeleteJob(CurrentItem.Key).Wait();
                // The replace flag lets AddJob overwrite a job already stored under the same key.
                QuartzScheduler.Current.AddJob(detail, true).Wait();
                // The trigger name is its number (AJobBase records it), the group the job's id.
                var triggers = CurrentItem.Triggers.ToList();
                // The list is refilled from the keys just scheduled; for example, three triggers
                // of job 12 become "1", "2" and "3" in group "12", in list order.
                CurrentItem.Triggers.Clear();
                int no = 1;
                foreach (var t in triggers)
                {
                    var trigger = t.Builder.WithIdentity((no++).ToString(), key.Name).ForJob(key).Build();
                    QuartzScheduler.Current.ScheduleJob(trigger).Wait();
                    CurrentItem.Triggers.Add(new TriggerVM(trigger.Key));
                }
                // From here on the editor refers to the saved job, so a second save replaces that
                // job rather than adding another.
                CurrentItem.Key = key;
                CurrentItem.StoredData = detail.JobDataMap;
                CurrentItem.StoredType = detail.JobType;
            }
            State = JobState.OK;
            // The title is raised again because the friendly name may have changed.
            RaisePropertyChanged(nameof(TabTitle));
        }
    }
}
