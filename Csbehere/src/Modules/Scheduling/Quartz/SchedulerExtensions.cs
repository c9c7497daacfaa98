/*
 * Offers synchronous helpers over the asynchronous Quartz scheduler API by blocking on each task's
 * Result. Group names are wrapped in group objects. Jobs and triggers are gathered from all
 * groups, with duplicates removed by Distinct.
 */
using Quartz;
using System.Collections.Generic;
using System.Linq;

namespace Csbehere.Modules.Scheduling.Quartz
{
    static class SchedulerExtensions
    {
        public static IEnumerable<QuartzJobGroup> GetJobGroups(this IScheduler scheduler)
        {
            // Result blocks the calling thread until the group names arrive. The wrapping Select
            // runs only when the sequence is enumerated.
            return scheduler.GetJobGroupNames().Result.Select(gn => { return new QuartzJobGroup(gn); });
        }

        public static IEnumerable<QuartzTriggerGroup> GetTriggerGroups(this IScheduler scheduler)
        {
            return scheduler.GetTriggerGroupNames().Result.Select(gn => { return new QuartzTriggerGroup(gn); });
        }

        public static IEnumerable<QuartzJob> GetJobs(this IScheduler scheduler)
        {
            return scheduler.GetJobGroups().SelectMany(g => { return g.Jobs; }).Distinct();
        }

        public static IEnumerable<QuartzTrigger> GetTriggers(this IScheduler scheduler)
        {
            return scheduler.GetTriggerGroups().SelectMany(g => { return g.Triggers; }).Distinct();
        }
    }
}
