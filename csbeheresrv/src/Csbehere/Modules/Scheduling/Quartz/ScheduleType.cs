/*
 * Kinds of schedule, with fixed numeric values from 0 to 3.
 */
namespace Csbehere.Modules.Scheduling.Quartz
{
    public enum ScheduleType
    {
        Interval = 0,
        Day = 1,
        Week = 2,
        Month = 3,
    }
}
