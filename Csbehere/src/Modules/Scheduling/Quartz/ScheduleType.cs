/*
 * Lists schedule kinds; Interval comes first, so it is the default value.
 */
namespace Csbehere.Modules.Scheduling.Quartz
{
    public enum ScheduleType { Interval, Day, Week, Month }
}
