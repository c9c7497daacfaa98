/*
 * Supplies the choices for the activity transformation dialog, with the edited transformation
 * itself held in ax.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalnoTro;

namespace Csbehere.Modules.WorkTimeRoundings
{
    /// <summary>
    /// Offers the activities, week schedules and conditions the edited transformation can take.
    /// </summary>
    public class EditActXFormVM
    {
        public activityxform ax { get; set; }
        public List<activity> Activities { get; }
        public List<weekschedule> WeekSchedules { get; }
        /// <summary>
        /// Re-enumerated on every read, so any value added to the enum appears without changes
        /// here.
        /// </summary>
        public IEnumerable<ActivityXFormCondition> Conditions => Enum.GetValues(typeof(ActivityXFormCondition)).Cast<ActivityXFormCondition>();

        public EditActXFormVM(IEnumerable<activity> activities, IEnumerable<weekschedule> weekschedules)
        {
            // Sorted copies are taken once, so later changes to the passed sequences are not seen.
            Activities = activities.OrderBy(a => a.name).ToList();
            WeekSchedules = weekschedules.OrderBy(w => w.name).ToList();
        }
    }
}
