/*
 * Discovers job actions by reflection. Every loaded UserControl type that carries a
 * JobMetadataAttribute becomes a JobAction whose view is that control, and the list is built once
 * and cached.
 */
using MilaLio.Scheduling;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;

namespace Csbehere.Modules.Scheduling.Quartz
{
  public static class JobActions
  {
    public static IEnumerable<JobAction> _actions;
    static IEnumerable<JobAction> FindJobsInAssembly()
    {
      foreach (var type in AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).Where(t => typeof(UserControl).IsAssignableFrom(t)))
      {
        // SingleOrDefault throws if a type carries more than one JobMetadataAttribute.
        var meta = type.GetCustomAttributes<JobMetadataAttribute>().SingleOrDefault();
        if (meta != null)
        {
          yield return new JobAction()
          {
            JobType = meta.JobType,
            Name = meta.DisplayName,
            ViewType = type,
          };
        }
      }
    }

    /// <summary>
    /// The scan runs only on first access, so assemblies loaded afterwards are missing from the
    /// cached list.
    /// </summary>
    public static IEnumerable<JobAction> Actions => _actions ?? (_actions = FindJobsInAssembly().ToList());
  }
}
