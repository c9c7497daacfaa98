/*
 * Empty view model for a new week schedule, with no state.
 */
using JalnoTro;


namespace Csbehere.Modules.WeekShedules
{
    class WeekScheduleNewVM
    {
        public WeekScheduleNewVM()
        {
        }
    }
}
