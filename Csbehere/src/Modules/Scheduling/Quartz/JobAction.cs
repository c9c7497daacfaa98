/*
 * A bindable record pairing a display name, the job type it runs and the view type used to edit
 * it.
 */
using Lantavex.Base;
using System;

namespace Csbehere.Modules.Scheduling.Quartz
{
  public class JobAction : VMBase
  {
    private string _name;
    private Type _jobType;
    private Type _viewType;

    public string Name { get => _name; set => SetProperty(ref _name, value); }
    /// <summary>
    /// This setter assigns directly, so unlike Name and ViewType it raises no change notification.
    /// </summary>
    public Type JobType { get => _jobType; set => _jobType = value;  }
    public Type ViewType { get => _viewType; set => SetProperty(ref _viewType, value); }
  }
}
