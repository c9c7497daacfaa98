/*
 * View model for editing one trigger. Setting Key loads an existing trigger from
 * QuartzScheduler.Current and maps its Quartz type back to ScheduleType, repetition, times and day
 * lists. Builder goes the other way and turns the edited values into a TriggerBuilder. Both
 * mappings must stay symmetric: for example, a non-repeating weekly trigger is recognised by equal
 * start and end times of day. Validate should pass before Builder is read, because the month
 * schedule calls First on the day list.
 */
using Lantavex.Base;
using Csbehere.Modules.Scheduling.Quartz;
using Quartz;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Csbehere.Modules.Scheduling
{
  public class TriggerVM : VMBase
  {
    #region Backing fields
    private TriggerKey _key;
    /// <summary>
    /// Guards the cached next fire time so the scheduler is queried once per key.
    /// </summary>
    private bool _nextExecutionLoaded = false;
    private DateTime? _nextExecution;
    private ScheduleType _type;
    private DateTime _startDateTime = DateTime.Now;
    private bool _isRepeated = false;
    private int _unitCount = 1;
    private IntervalUnit _unit = IntervalUnit.Hour;
    private ObservableCollection<DayOfWeek> _days = new ObservableCollection<DayOfWeek>();
    private TimeSpan _startTime = TimeSpan.Zero;
    private TimeSpan _endTime = new TimeSpan(23, 59, 59);
    private ObservableCollection<int> _daysOfMonth = new ObservableCollection<int>();
    #endregion

    #region Konstruktory
    public TriggerVM() { }
    public TriggerVM(TriggerKey key)
    {
      Key = key;
    }
    #endregion

    #region Vlastnosti
    public TriggerKey Key
    {
      get { return _key; }
      set
      {
        // Loading runs only when the key actually changes. Setting the same key again does
        // nothing.
        if (SetProperty(ref _key, value))
        {
          // Clearing the cache before notifying makes the next NextExecution read query the new
          // trigger.
          _nextExecutionLoaded = false;
          RaisePropertyChanged(nameof(NextExecution));
          var quartzTrigger = new QuartzTrigger(_key);
          StartDateTime = quartzTrigger.StartTime;
          // Schedule writes non-repeated Interval schedules as simple triggers, so a simple
          // trigger maps back to that.
          if (quartzTrigger.Trigger is ISimpleTrigger simple)
          {
            ScheduleType = ScheduleType.Interval;
            IsRepeated = false;
          }
          else if (quartzTrigger.Trigger is ICalendarIntervalTrigger cal)
          {
            // A day unit means a Day schedule. Any other calendar unit is shown as a repeating
            // Interval.
            ScheduleType = cal.RepeatIntervalUnit == IntervalUnit.Day ? ScheduleType.Day : ScheduleType.Interval;
            Unit = cal.RepeatIntervalUnit;
            UnitCount = cal.RepeatInterval;
            IsRepeated = true;
          }
          else if (quartzTrigger.Trigger is IDailyTimeIntervalTrigger week)
          {
            ScheduleType = ScheduleType.Week;
            DaysOfWeek = new ObservableCollection<DayOfWeek>(week.DaysOfWeek);
            StartTime = new TimeSpan(week.StartTimeOfDay.Hour, week.StartTimeOfDay.Minute, week.StartTimeOfDay.Second);
            // Equal start and end times of day are how Schedule stores a non-repeating weekly
            // trigger.
            if (week.StartTimeOfDay.Hour == week.EndTimeOfDay.Hour && week.StartTimeOfDay.Minute == week.EndTimeOfDay.Minute && week.StartTimeOfDay.Second == week.EndTimeOfDay.Second)
            {
              IsRepeated = false;
            }
            else
            {
              IsRepeated = true;
              Unit = week.RepeatIntervalUnit;
              UnitCount = week.RepeatInterval;
              EndTime = new TimeSpan(week.EndTimeOfDay.Hour, week.EndTimeOfDay.Minute, week.EndTimeOfDay.Second);
            }
          }
          else if (quartzTrigger.Trigger is ICronTrigger cron)
          {
            // The cron fields are seconds, minutes, hours and day of month, as Schedule writes
            // them. For "0 30 8 1-3,7 * ?", StartTime becomes 8:30:00 and the day field expands to
            // 1, 2, 3, 7.
            var els = cron.CronExpressionString.Split(' ');
            StartTime = new TimeSpan(int.Parse(els[2]), int.Parse(els[1]), int.Parse(els[0]));
            ScheduleType = ScheduleType.Month;
            // Each comma part is split on '-' and L is turned into -1. So L alone yields a First
            // and Last of -1 and the single day -1.
            DaysOfMonth = new ObservableCollection<int>(els[3].Split(',')
              .Select(x => x.Split('-').Select(i => i.Replace("L", "-1")))
              .Select(p => new { First = int.Parse(p.First()), Last = int.Parse(p.Last()) })
              .SelectMany(x => Enumerable.Range(x.First, x.Last - x.First + 1))
              .OrderBy(z => z));
          }
          else throw new NotSupportedException();
        }
      }
    }

    public DateTime? NextExecution
    {
      get
      {
        // A trigger that is not yet saved has no key and so has no fire time.
        if (IsNew) return null;
        if (!_nextExecutionLoaded)
        {
          _nextExecutionLoaded = true;
          _nextExecution = new QuartzTrigger(_key).NextFireTime;
        }
        return _nextExecution;
      }
    }

    /// <summary>
    /// Returns false at the first broken rule for the current ScheduleType. Any other type passes.
    /// </summary>
    internal bool Validate()
    {
      switch (ScheduleType)
      {
        case ScheduleType.Interval:
        case ScheduleType.Day:
          if (IsRepeated && UnitCount <= 0) return false;
          break;
        case ScheduleType.Week:
          if (!DaysOfWeek.Any()) return false;
          if (StartTime < TimeSpan.Zero || StartTime > TimeSpan.FromHours(24)) return false;
          if (IsRepeated)
          {
            if (UnitCount <= 0) return false;
            // Repeats within a day may only use seconds, minutes or hours.
            if (!QuartzScheduler.DayIntervalUnits.Any(kv => kv.Key == Unit)) return false;
            if (EndTime < TimeSpan.Zero || EndTime < StartTime) return false;
          }
          break;
        case ScheduleType.Month:
          if (!DaysOfMonth.Any()) return false;
          // The last-day marker is accepted only on its own. With -1 and 5 selected, this returns
          // false.
          if (DaysOfMonth.Any(dm => dm == QuartzScheduler.LastDayOfMonth))
          {
            if (DaysOfMonth.Any(dm => dm != QuartzScheduler.LastDayOfMonth)) return false;
          }
          if (StartTime < TimeSpan.Zero || StartTime > TimeSpan.FromHours(24)) return false;
          break;
      }
      return true;
    }

    public bool IsNew => Key == null;

    public ScheduleType ScheduleType { get => _type; set => SetProperty(ref _type, value); }
    public DateTime StartDateTime { get => _startDateTime; set => SetProperty(ref _startDateTime, value); }
    public bool IsRepeated { get => _isRepeated; set => SetProperty(ref _isRepeated, value); }
    public int UnitCount { get => _unitCount; set => SetProperty(ref _unitCount, value); }
    public IntervalUnit Unit { get => _unit; set => SetProperty(ref _unit, value); }

    public ObservableCollection<DayOfWeek> DaysOfWeek
    {
      get => _days;
      // Replacing the collection also notifies the checkbox wrapper that is built from it.
      set { if (SetProperty(ref _days, value)) RaisePropertyChanged(nameof(DaysOfWeekAndChecked)); }
    }
    public TimeSpan StartTime { get => _startTime; set => SetProperty(ref _startTime, value); }
    public TimeSpan EndTime { get => _endTime; set => SetProperty(ref _endTime, value); }

    public ObservableCollection<int> DaysOfMonth
    {
      get => _daysOfMonth;
      set { if (SetProperty(ref _daysOfMonth, value)) RaisePropertyChanged(nameof(DaysOfMonthAndChecked)); }
    }

    /// <summary>
    /// Builds a Quartz schedule for the current ScheduleType. Each branch is the inverse of a
    /// branch in the Key setter.
    /// </summary>
    private IScheduleBuilder Schedule
    {
      get
      {
        IScheduleBuilder sb = null;
        switch (ScheduleType)
        {
          case ScheduleType.Interval:
            if (!IsRepeated)
            {
              // Fires once in practice, because the next repeat would come Invifinity later.
              sb = SimpleScheduleBuilder.Create()
                .WithInterval(QuartzScheduler.Invifinity)
                .WithMisfireHandlingInstructionNextWithRemainingCount();
            }
            else
              sb = CalendarIntervalScheduleBuilder.Create()
                .WithInterval(UnitCount, Unit)
                .WithMisfireHandlingInstructionDoNothing();
            break;
          case ScheduleType.Day:
            sb = CalendarIntervalScheduleBuilder.Create()
              .WithInterval(UnitCount, IntervalUnit.Day)
              .WithMisfireHandlingInstructionDoNothing();
            break;
          case ScheduleType.Week:
            var wb = DailyTimeIntervalScheduleBuilder.Create();
            sb = wb;
            wb.OnDaysOfTheWeek(DaysOfWeek)
              .StartingDailyAt(new TimeOfDay(StartTime.Hours, StartTime.Minutes, StartTime.Seconds));
            if (IsRepeated)
            {
              wb.EndingDailyAt(new TimeOfDay(EndTime.Hours, EndTime.Minutes, EndTime.Seconds))
              .WithInterval(UnitCount, Unit)
              .WithMisfireHandlingInstructionDoNothing();
            }
            else
              wb.EndingDailyAt(new TimeOfDay(StartTime.Hours, StartTime.Minutes, StartTime.Seconds));
            break;
          case ScheduleType.Month:
            var sbCron = new System.Text.StringBuilder();
            // Cron order is seconds, minutes, hours, so 8:30:00 gives "0 30 8".
            sbCron.Append($"{StartTime.Seconds} {StartTime.Minutes} {StartTime.Hours} ");
            // Sorting puts the -1 sentinel first. First throws if DaysOfMonth is empty.
            var toAdd = DaysOfMonth.OrderBy(i => i);
            sbCron.Append(toAdd.First() == QuartzScheduler.LastDayOfMonth ? "L" : toAdd.First().ToString());
            var last = toAdd.First();
            int seq = 1;
            // Runs of consecutive days collapse into ranges. For 1, 2, 3, 7 the text starts as 1
            // and seq reaches 3 at day 3. Day 7 then appends -3 and ,7 and resets seq, giving
            // 1-3,7.
            foreach (var day in toAdd.Skip(1))
            {
              if (day != last + 1)
              {
                if (seq > 1) sbCron.Append($"-{last}");

                sbCron.Append($",{day}");
                seq = 0;
              }
              last = day;
              seq++;
            }
            if (seq > 1) sbCron.Append($"-{last}");
            // Every month, with the day of week left unspecified, as cron requires when a day of
            // month is given.
            sbCron.Append(" * ?");
            sb = CronScheduleBuilder.CronSchedule(sbCron.ToString())
            .WithMisfireHandlingInstructionDoNothing();
            break;
          default:
            throw new NotSupportedException();
        }
        return sb;
      }
    }
    /// <summary>
    /// Each read builds a new TriggerBuilder that holds only the start time and the schedule. It
    /// carries no identity or job.
    /// </summary>
    public TriggerBuilder Builder
    {
      get
      {
        var trigger = TriggerBuilder.Create();
        // The conversion uses StartDateTime's Kind, so a local value gets the local offset.
        trigger.StartAt(new DateTimeOffset(StartDateTime));
        trigger.WithSchedule(Schedule);
        return trigger;
      }
    }

    /// <summary>
    /// A new wrapper is built on each read, pairing all 32 day choices with the selected ones.
    /// </summary>
    public Utils.ItemsAndChecked<int> DaysOfMonthAndChecked => new Utils.ItemsAndChecked<int>(QuartzScheduler.DaysOfMonth, DaysOfMonth);
    public Utils.ItemsAndChecked<DayOfWeek> DaysOfWeekAndChecked => new Utils.ItemsAndChecked<DayOfWeek>(QuartzScheduler.DaysOfWeek.Keys, DaysOfWeek);
    #endregion
  }
}
