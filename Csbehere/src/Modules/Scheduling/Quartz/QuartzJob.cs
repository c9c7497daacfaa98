/*
 * Wraps a Quartz job key and lazily loads the job's detail and triggers from
 * QuartzScheduler.Current, blocking on each async call. Fire times are aggregated over the cached
 * triggers, so they reflect the scheduler at first access.
 */
using Quartz;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csbehere.Modules.Scheduling.Quartz
{
  public class QuartzJob
  {
    private IJobDetail _detail;
    private List<QuartzTrigger> _triggers;

    public JobKey Key { get; private set; }
    public QuartzJobGroup Group { get; private set; }
    public IJobDetail Detail => _detail ?? (_detail = QuartzScheduler.Current.GetJobDetail(Key).Result);
    public string Description => Detail.Description;
    /// <summary>
    /// Max over nullable dates skips nulls and yields null when there are no triggers. NextFireTime
    /// uses Min in the same way.
    /// </summary>
    public DateTime? PreviousFireTime => Triggers.Max(t => t.PreviousFireTime);
    public DateTime? NextFireTime => Triggers.Min(t => t.NextFireTime);
    public string Name => Key.Name;

    public QuartzJob(JobKey jobKey)
    {
      Key = jobKey;
      // A new group object is built from the key's group name.
      Group = new QuartzJobGroup(jobKey.Group);
    }
    public QuartzJob(QuartzJobGroup group, JobKey jobKey)
    {
      Group = group;
      Key = jobKey;
    }

    public IEnumerable<QuartzTrigger> Triggers => _triggers ?? (_triggers = GetTriggers().ToList());

    private IEnumerable<QuartzTrigger> GetTriggers()
    {
      return QuartzScheduler.Current.GetTriggersOfJob(Key)
            .Result
            .Select(t => new QuartzTrigger(this, t));
    }
  }
}
