/*
 * Holds the process-wide Quartz scheduler and the lookup tables that the scheduling UI binds to.
 * BuildScheduler must run before anything reads Current. It merges the caller's settings over
 * defaults for a clustered SQL Server ADO job store and stores the resulting scheduler. The other
 * members lazily build and cache the day, weekday and interval-unit lists with display labels,
 * which TriggerVM uses for editing and validation.
 */
using Lantavex.Base;
using Quartz;
using Quartz.Impl;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Csbehere.Modules.Scheduling.Quartz
{
  public static class QuartzScheduler
  {
    #region Nastaveni a konstanty
    public static readonly string DefaultGroupName = "0";
    /// <summary>
    /// This is about 730,000 days. TriggerVM uses it as the repeat interval of a one-off simple
    /// trigger, so a second firing lies out of reach.
    /// </summary>
    public static readonly TimeSpan Invifinity = TimeSpan.FromDays(365 * 2000);
    /// <summary>
    /// Sentinel for the last day of the month. TriggerVM writes it as L in cron expressions and
    /// reads L back as this value.
    /// </summary>
    public static int LastDayOfMonth { get; } = -1;
    #endregion

    #region Public Proprties
    /// <summary>
    /// Null until BuildScheduler has run. QuartzJob, QuartzTrigger and TriggerVM all read it
    /// directly.
    /// </summary>
    public static IScheduler Current { get; private set; }
    #endregion

    #region Public Methods
    public static void BuildScheduler(NameValueCollection config, string connectionString)
    {
      var schedulerConfig = new NameValueCollection
      {
        {"quartz.scheduler.instanceName", "DontRun" },
        {"quartz.scheduler.instanceId", "AUTO" },
        {"quartz.threadPool.type", "Quartz.Simpl.SimpleThreadPool, Quartz" },
        {"quartz.threadPool.threadCount", "1" },
        {"quartz.jobStore.type", "Quartz.Impl.AdoJobStore.JobStoreTX, Quartz" },
        {"quartz.jobStore.misfireThreshold", "60000" },
        {"quartz.jobStore.dataSource", "default" },
        {"quartz.jobStore.driverDelegateType", "Quartz.Impl.AdoJobStore.SqlServerDelegate, Quartz" },
        {"quartz.jobStore.lockHandler.type", "Quartz.Impl.AdoJobStore.UpdateLockRowSemaphore, Quartz" },
        {"quartz.jobStore.tablePrefix", "QRTZ_" },
        {"quartz.jobStore.useProperties", "true" },
        {"quartz.jobStore.clustered", "true" },
        {"quartz.jobStore.clusterCheckinInterval", "600" },
        {"quartz.serializer.type", "json" },
        {"quartz.dataSource.default.connectionString", connectionString },
        {"quartz.dataSource.default.provider", "SqlServer" }
      };
      if (config != null)
        foreach (string key in config.AllKeys)
        {
          // Set replaces a default that has the same key, so any entry in config overrides the
          // built-in value.
          schedulerConfig.Set(key, config[key]);
        }
      var factory = new StdSchedulerFactory(schedulerConfig);
      // Blocks on the async factory call. The scheduler returned here is not started.
      Current = factory.GetScheduler().Result;      
    }

    /// <summary>
    /// The sub-day units accepted for repeating weekly schedules. TriggerVM.Validate rejects any
    /// other unit.
    /// </summary>
    public static IEnumerable<KeyValuePair<IntervalUnit, String>> DayIntervalUnits
    {
      get
      {
        yield return new KeyValuePair<IntervalUnit, string>(IntervalUnit.Second, IntervalUnits[IntervalUnit.Second]);
        yield return new KeyValuePair<IntervalUnit, string>(IntervalUnit.Minute, IntervalUnits[IntervalUnit.Minute]);
        yield return new KeyValuePair<IntervalUnit, string>(IntervalUnit.Hour, IntervalUnits[IntervalUnit.Hour]);
      }
    }

    public static Dictionary<IntervalUnit, string> IntervalUnits
    {
      get { return _intervalUnits ?? (_intervalUnits = new Dictionary<IntervalUnit, string> { { IntervalUnit.Second, "sekund" }, { IntervalUnit.Minute, "minut" }, { IntervalUnit.Hour, "hodin" }, { IntervalUnit.Day, "dní" }, { IntervalUnit.Week, "týdnů" }, { IntervalUnit.Month, "měsíců" }, { IntervalUnit.Year, "let" } }); }
    }

    public static IEnumerable<int> DaysOfMonth
    {
      // Days 1 to 31 followed by the -1 sentinel, 32 entries in all.
      get { return _daysOfMonth ?? (_daysOfMonth = Enumerable.Range(1, 31).Concat(LastDayOfMonth).ToList()); }
    }

    public static Dictionary<DayOfWeek, string> DaysOfWeek
    {
      get { return _daysOfWeek ?? (_daysOfWeek = new Dictionary<DayOfWeek, string> { { DayOfWeek.Monday, "pondělí" }, { DayOfWeek.Tuesday, "úterý" }, { DayOfWeek.Wednesday, "středa" }, { DayOfWeek.Thursday, "čtvrtek" }, { DayOfWeek.Friday, "pátek" }, { DayOfWeek.Saturday, "sobota" }, { DayOfWeek.Sunday, "neděle" } }); }
    }
    #endregion

    #region Private fields
    private static Dictionary<IntervalUnit, string> _intervalUnits;
    public static List<int> _daysOfMonth;
    private static Dictionary<DayOfWeek, string> _daysOfWeek;
    #endregion
  }
}
