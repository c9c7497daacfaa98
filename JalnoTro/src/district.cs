/*
 * Entity for a district with a name, an external id and its freeday import mapping rows, keyed by
 * districtid.
 */
using Lantavex.Base;

using Lantavex.Entity;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System;

namespace JalnoTro
{
  public class district : BaseModel, IKeyEquatable<district>,
    IComparableByKey<district>
  {
    private int _districtid;
    private string _name;
    private string _externalid;
    private System.Collections.Generic.ICollection<JalnoTro.freedayimportmappings_district> _freedayimportmappings_district;

    /// <summary>
    /// The mapping collection starts as an empty ObservableCollection, so a new district can take
    /// mappings without a null check.
    /// </summary>
    public district()
    {
      this.freedayimportmappings_district = new System.Collections.ObjectModel.ObservableCollection<freedayimportmappings_district>();
    }

    public int districtid {
      get {
        return _districtid;
      }
      set {
        SetProperty<int>(ref _districtid, value, "districtid");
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

    /// <summary>
    /// A separate string from the numeric key; KeyEquals and GetKeyComparer ignore it.
    /// </summary>
    public string externalid {
      get {
        return _externalid;
      }
      set {
        SetProperty<string>(ref _externalid, value, "externalid");
      }
    }

    public virtual System.Collections.Generic.ICollection<JalnoTro.freedayimportmappings_district> freedayimportmappings_district {
      get {
        return _freedayimportmappings_district;
      }
      set {
        SetProperty(ref _freedayimportmappings_district, value, "freedayimportmappings_district");
      }
    }

    /// <summary>
    /// Dereferences other, so it needs a non-null argument; districts with the same id but
    /// different names compare equal.
    /// </summary>
    public bool KeyEquals(district other)
    {
      return (districtid == other.districtid);
    }

    /// <summary>
    /// The key is read from this instance when the expression is evaluated.
    /// </summary>
    public Expression<Func<district, bool>> GetKeyComparer()
    {
      return (other => (other.districtid == districtid));
    }
  }
}
