/*
 * Wraps Quartz job keys and groups in lazily loaded objects for browsing the scheduler. A group
 * lists its jobs by matching its name through QuartzScheduler.Current, and each job fetches its
 * detail and triggers from the same scheduler. Each lookup blocks on the async result and is
 * cached on first access, so later scheduler changes are not seen by an existing instance.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Quartz;
using Quartz.Util;

namespace Csbehere.Modules.Scheduling.Quartz
{
    public class QuartzJob
    {
        public JobKey Key { get; private set; }
        public QuartzJobGroup Group { get; private set; }

        /// <summary>
        /// Fetched once on first access and then reused; Description reads through it and triggers
        /// the same fetch.
        /// </summary>
        public IJobDetail Detail => _detail ?? (_detail = QuartzScheduler.Current.GetJobDetail(Key).Result);
        public string Description => Detail.Description;
        /// <summary>
        /// Max and Min over nullable values skip nulls and return null when no trigger has a time,
        /// including a job with no triggers.
        /// </summary>
        public DateTime? PreviousFireTime => Triggers.Max(t => t.PreviousFireTime);
        public DateTime? NextFireTime => Triggers.Min(t => t.NextFireTime);
        public string Name => Key.Name;

        // you could ged a trigger and/or detail if they are not fetched
        private IJobDetail _detail;
        private List<QuartzTrigger> _triggers;

        public QuartzJob(JobKey jobKey)
        {
            Key = jobKey;
            // A job built from a key alone gets a new group object of its own, not the instance
            // whose Jobs list may hold other jobs of that group.
            Group = new QuartzJobGroup(jobKey.Group);

        }

        public QuartzJob(QuartzJobGroup group, JobKey jobKey)
        {
            Group = group;
            Key = jobKey;
        }

        /// <summary>
        /// Triggers are materialized into a list once, so each QuartzTrigger is created a single
        /// time and shares this job as its parent.
        /// </summary>
        public IEnumerable<QuartzTrigger> Triggers => _triggers ?? (_triggers = GetTriggers().ToList());

        private IEnumerable<QuartzTrigger> GetTriggers()
        {
            return QuartzScheduler.Current.GetTriggersOfJob(Key).Result.Select(t => new QuartzTrigger(this, t));
        }
    }

    public class QuartzJobGroup
    {
        private List<QuartzJob> _jobs;
        public QuartzJobGroup(string name)
        {
            Name = name;
        }    

        public string Name { get; private set; }

        /// <summary>
        /// Matches job keys whose group name equals this group's name exactly; GetJobs passes it to
        /// the scheduler.
        /// </summary>
        public global::Quartz.Impl.Matchers.GroupMatcher<JobKey> Matcher => global::Quartz.Impl.Matchers.GroupMatcher<JobKey>.GroupEquals(Name);

        public IEnumerable<QuartzJob> Jobs => _jobs ?? (_jobs = GetJobs().ToList());

        private IEnumerable<QuartzJob> GetJobs()
        {
            return QuartzScheduler.Current.GetJobKeys(Matcher).Result.Select(jk => new QuartzJob(this, jk));
        }
    }    
}
