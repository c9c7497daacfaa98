/*
 * Entity linking a device group to an activity with a priority. Every property assignment goes
 * through BaseModel.SetProperty with the property's name. The key is the device group id together
 * with the priority, not the activity id. Two rows with the same group and priority therefore
 * compare as equal, whichever activity they point to.
 */
using Lantavex.Base;

using Lantavex.Entity;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System;

namespace JalnoTro
{
    public class devgroupactivity : BaseModel, IKeyEquatable<devgroupactivity>,
      IComparableByKey<devgroupactivity>
  {
    private int _devicegroupid;
    private short _priority;
    private int _activityid;
    private JalnoTro.activity _activity;
    private JalnoTro.devicegroup _devicegroup;

    public int devicegroupid {
      get {
        return _devicegroupid;
      }
      set {
        SetProperty<int>(ref _devicegroupid, value, "devicegroupid");
      }
    }

    public short priority {
      get {
        return _priority;
      }
      set {
        SetProperty<short>(ref _priority, value, "priority");
      }
    }

    public int activityid {
      get {
        return _activityid;
      }
      set {
        SetProperty<int>(ref _activityid, value, "activityid");
      }
    }

    public virtual JalnoTro.activity activity {
      get {
        return _activity;
      }
      set {
        SetProperty<JalnoTro.activity>(ref _activity, value, "activity");
      }
    }

    public virtual JalnoTro.devicegroup devicegroup {
      get {
        return _devicegroup;
      }
      set {
        SetProperty<JalnoTro.devicegroup>(ref _devicegroup, value, "devicegroup");
      }
    }

    /// <summary>
    /// Dereferences other, so it needs a non-null argument.
    /// </summary>
    public bool KeyEquals(devgroupactivity other)
    {
      return ((devicegroupid == other.devicegroupid) 
        && (priority == other.priority));
    }

    /// <summary>
    /// Returns an expression tree rather than a delegate, so it can be used inside LINQ queries.
    /// The tree reads this instance's key values at the time it is evaluated.
    /// </summary>
    public Expression<Func<devgroupactivity, bool>> GetKeyComparer()
    {
      return (other => ((other.devicegroupid == devicegroupid) 
        && (other.priority == priority)));
    }
  }
}
