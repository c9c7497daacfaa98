/*
 * Models one global settings row as an entity. Each value sits in a private backing field behind a
 * property whose setter hands the field, the new value and the property's name to SetProperty,
 * which comes from BaseModel. The optional settings use nullable types, and activity is a
 * navigation reference. Identity rests on id alone: KeyEquals compares it in memory, and
 * GetKeyComparer builds a lambda over it.
 */
using Lantavex.Base;

using Lantavex.Entity;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System;

namespace JalnoTro
{
    /// <summary>
    /// Holds global settings. Its key is id alone.
    /// </summary>
    public class csbehereglobal : BaseModel, IKeyEquatable<csbehereglobal>,
      IComparableByKey<csbehereglobal>
  {
    /// <summary>
    /// The only key field; KeyEquals and GetKeyComparer read nothing else, so two rows that share
    /// an id but differ in any setting still count as the same key.
    /// </summary>
    private int _id;
    private int _dbversion;
    private short _dbstate;
    /// <summary>
    /// A null value and TimeSpan.Zero are different states here; null means no time is set.
    /// </summary>
    private System.Nullable<System.TimeSpan> _autoleaveat;
    /// <summary>
    /// The getter returns this same array reference, so changing its elements never goes through
    /// the setter or SetProperty.
    /// </summary>
    private byte[] _l;
    private System.Nullable<int> _lid;
    private System.Nullable<int> _cid;
    private string _backupspath;
    private string _bakalariconnectionstring;
    /// <summary>
    /// The four signal fields are plain bytes, so each holds 0 to 255 and can never be null.
    /// </summary>
    private byte _failuresignal;
    private byte _successsignal;
    private byte _corruptedsignal;
    private byte _unknownsignal;
    /// <summary>
    /// Nothing in this class keeps holidayimportactivityid and _activity in step; setting one
    /// leaves the other unchanged.
    /// </summary>
    private System.Nullable<int> _holidayimportactivityid;
    private bool? _allowwiegand26;
    private int _controllerofflinenotificationtimeout_secs;
    /// <summary>
    /// Unlike most of the settings, this enum field is not nullable, so it always holds some
    /// ActivityLengthMode value.
    /// </summary>
    private JalnoTro.ActivityLengthMode _activitylengthmode;
    private JalnoTro.activity _activity;

    /// <summary>
    /// This is the key used by KeyEquals and GetKeyComparer.
    /// </summary>
    public int id {
      get {
        return _id;
      }
      set {
        // The name string must match the property name exactly; if the property is renamed, this
        // literal must be changed as well.
        SetProperty<int>(ref _id, value, "id");
      }
    }

    public int dbversion {
      get {
        return _dbversion;
      }
      set {
        SetProperty<int>(ref _dbversion, value, "dbversion");
      }
    }

    public short dbstate {
      get {
        return _dbstate;
      }
      set {
        SetProperty<short>(ref _dbstate, value, "dbstate");
      }
    }

    public System.Nullable<System.TimeSpan> autoleaveat {
      get {
        return _autoleaveat;
      }
      set {
        // The generic argument must match the field's type exactly so that the ref argument
        // compiles.
        SetProperty<System.Nullable<System.TimeSpan>>(ref _autoleaveat, value, "autoleaveat");
      }
    }

    public byte[] l {
      get {
        return _l;
      }
      set {
        SetProperty<byte[]>(ref _l, value, "l");
      }
    }

    public System.Nullable<int> lid {
      get {
        return _lid;
      }
      set {
        SetProperty<System.Nullable<int>>(ref _lid, value, "lid");
      }
    }

    public System.Nullable<int> cid {
      get {
        return _cid;
      }
      set {
        SetProperty<System.Nullable<int>>(ref _cid, value, "cid");
      }
    }

    public string backupspath {
      get {
        return _backupspath;
      }
      set {
        SetProperty<string>(ref _backupspath, value, "backupspath");
      }
    }

    public string bakalariconnectionstring {
      get {
        return _bakalariconnectionstring;
      }
      set {
        SetProperty<string>(ref _bakalariconnectionstring, value, "bakalariconnectionstring");
      }
    }

    public byte failuresignal {
      get {
        return _failuresignal;
      }
      set {
        SetProperty<byte>(ref _failuresignal, value, "failuresignal");
      }
    }

    public byte successsignal {
      get {
        return _successsignal;
      }
      set {
        SetProperty<byte>(ref _successsignal, value, "successsignal");
      }
    }

    public byte corruptedsignal {
      get {
        return _corruptedsignal;
      }
      set {
        SetProperty<byte>(ref _corruptedsignal, value, "corruptedsignal");
      }
    }

    public byte unknownsignal {
      get {
        return _unknownsignal;
      }
      set {
        SetProperty<byte>(ref _unknownsignal, value, "unknownsignal");
      }
    }

    public System.Nullable<int> holidayimportactivityid {
      get {
        return _holidayimportactivityid;
      }
      set {
        SetProperty<System.Nullable<int>>(ref _holidayimportactivityid, value, "holidayimportactivityid");
      }
    }

    /// <summary>
    /// Being nullable, this flag has three states: true, false, or unset.
    /// </summary>
    public bool? allowwiegand26 {
      get {
        return _allowwiegand26;
      }
      set {
        SetProperty<bool?>(ref _allowwiegand26, value, "allowwiegand26");
      }
    }

    public int controllerofflinenotificationtimeout_secs {
      get {
        return _controllerofflinenotificationtimeout_secs;
      }
      set {
        SetProperty<int>(ref _controllerofflinenotificationtimeout_secs, value, "controllerofflinenotificationtimeout_secs");
      }
    }

    public JalnoTro.ActivityLengthMode activitylengthmode {
      get {
        return _activitylengthmode;
      }
      set {
        SetProperty<JalnoTro.ActivityLengthMode>(ref _activitylengthmode, value, "activitylengthmode");
      }
    }

    /// <summary>
    /// Navigation property kept beside holidayimportactivityid, which is a nullable id.
    /// </summary>
    public virtual JalnoTro.activity activity {
      get {
        return _activity;
      }
      set {
        SetProperty<JalnoTro.activity>(ref _activity, value, "activity");
      }
    }

    /// <summary>
    /// Compares keys only; other must not be null.
    /// </summary>
    public bool KeyEquals(csbehereglobal other)
    {
      // Any other field is ignored; for example, two instances with id 5 and dbversion 3 and 4 are
      // equal here. A null other throws NullReferenceException.
      return id == other.id;
    }

    /// <summary>
    /// Returns an expression so that it can be translated into a database query that matches the
    /// same row.
    /// </summary>
    public Expression<Func<csbehereglobal, bool>> GetKeyComparer()
    {
      // The lambda captures this instance rather than a copy of id, so id is read when the
      // expression runs; changing id after this call changes which row it matches.
      return (other => (other.id == id));
    }
  }
}
