/*
 * Entity for a named device group with collections of authentication devices and device-group
 * activity rows, keyed by devicegroupid alone.
 */
using Lantavex.Base;

using Lantavex.Entity;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System;

namespace JalnoTro
{
  /// <summary>
  /// Validation and display metadata come from namedMetadataBase rather than being declared on this
  /// class.
  /// </summary>
  [MetadataType(typeof(namedMetadataBase))]
  public class devicegroup : BaseModel, IKeyEquatable<devicegroup>,
      IComparableByKey<devicegroup>
  {
    private int _devicegroupid;
    private string _name;
    private System.Collections.Generic.ICollection<JalnoTro.authentdevice> _authentdevices;
    private System.Collections.Generic.ICollection<JalnoTro.devgroupactivity> _devgroupactivities;

    /// <summary>
    /// Both collections start as empty ObservableCollections, so code can add to a new instance
    /// without null checks.
    /// </summary>
    public devicegroup()
    {
      this.authentdevices = new System.Collections.ObjectModel.ObservableCollection<authentdevice>();
      this.devgroupactivities = new System.Collections.ObjectModel.ObservableCollection<devgroupactivity>();
    }

    public int devicegroupid {
      get {
        return _devicegroupid;
      }
      set {
        SetProperty<int>(ref _devicegroupid, value, "devicegroupid");
      }
    }

    public string name {
      get {
        return _name;
      }
      set {
        SetProperty<string>(ref _name, value, "name");
      }
    }

    public virtual System.Collections.Generic.ICollection<JalnoTro.authentdevice> authentdevices {
      get {
        return _authentdevices;
      }
      set {
        // The setter accepts null and replaces the whole collection instance.
        SetProperty(ref _authentdevices, value, "authentdevices");
      }
    }

    public virtual System.Collections.Generic.ICollection<JalnoTro.devgroupactivity> devgroupactivities {
      get {
        return _devgroupactivities;
      }
      set {
        SetProperty(ref _devgroupactivities, value, "devgroupactivities");
      }
    }

    /// <summary>
    /// Dereferences other, so it needs a non-null argument; the name and collections play no part.
    /// </summary>
    public bool KeyEquals(devicegroup other)
    {
      return (devicegroupid == other.devicegroupid);
    }

    /// <summary>
    /// Example: for a group with id 7, the expression matches only rows whose devicegroupid is 7.
    /// </summary>
    public Expression<Func<devicegroup, bool>> GetKeyComparer()
    {
      return (other => (other.devicegroupid == devicegroupid));
    }
  }
}
