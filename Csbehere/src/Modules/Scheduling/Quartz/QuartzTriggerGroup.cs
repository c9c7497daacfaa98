using Quartz;
using System.Collections.Generic;
using System.Linq;

namespace Csbehere.Modules.Scheduling.Quartz
{
    /// <summary>
    /// The triggers of one trigger group of the scheduler, like QuartzJobGroup for jobs.
    /// </summary>
    public class QuartzTriggerGroup
    {
        private List<QuartzTrigger> _triggers;

        public QuartzTriggerGroup(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public global::Quartz.Impl.Matchers.GroupMatcher<TriggerKey> Matcher => global::Quartz.Impl.Matchers.GroupMatcher<TriggerKey>.GroupEquals(Name);

        /// <summary>
        /// Trigger keys matching this group name are loaded once and cached.
        /// </summary>
        public IEnumerable<QuartzTrigger> Triggers => _triggers ?? (_triggers = QuartzScheduler.Current.GetTriggerKeys(Matcher).Result.Select(tk => new QuartzTrigger(tk)).ToList());
    }
}
