/*
 * Wraps one Quartz trigger and exposes its key, its state and its fire times, converted from UTC
 * to local time for display.
 */
using Quartz;
using System;

namespace Csbehere.Modules.Scheduling.Quartz
{
  public class QuartzTrigger
  {
    public QuartzJob Job { get; private set; }
    public ITrigger Trigger { get; private set; }
    public TriggerKey Key { get; private set; }
    /// <summary>
    /// Queries the scheduler on every read, because the state is not cached.
    /// </summary>
    public TriggerState State => QuartzScheduler.Current.GetTriggerState(Key).Result;
    public string Name => Trigger.Key.Name;
    public string Group => Trigger.Key.Group;
    public DateTime? NextFireTime
    {
      get
      {
        var nextFireTime = Trigger.GetNextFireTimeUtc();
        // A null Quartz fire time stays null. Otherwise the value is converted to local time and
        // the offset is dropped.
        return nextFireTime == null ? (DateTime?)null : nextFireTime.Value.ToLocalTime().DateTime;
      }
    }
    public DateTime? PreviousFireTime
    {
      get
      {
        var previousFireTime = Trigger.GetPreviousFireTimeUtc();
        return previousFireTime == null ? (DateTime?)null : previousFireTime.Value.ToLocalTime().DateTime;
      }
    }
    public DateTime StartTime => Trigger.StartTimeUtc.ToLocalTime().DateTime;

    public QuartzTrigger(QuartzJob job, ITrigger trigger)
    {
      Job = job;
      this.Trigger = trigger;
      Key = Trigger.Key;
    }

    /// <summary>
    /// Loads the trigger by key. If none exists, Trigger and Job stay null.
    /// </summary>
    public QuartzTrigger(TriggerKey key)
    {
      Key = key;
      Trigger = QuartzScheduler.Current.GetTrigger(key).Result;
      if (Trigger != null)
        Job = new QuartzJob(Trigger.JobKey);
    }
  }
}
