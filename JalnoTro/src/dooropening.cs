/*
 * Entity for one door-opening request at a controller, identified by dooropeningid alone. It
 * records whether the request was accepted and the request, response and database write times. It
 * also holds an optional person, person key and authentication device, and two nullable chip-read
 * statistics. Each foreign key id sits beside a virtual navigation property, and all setters go
 * through BaseModel.SetProperty.
 */
using Lantavex.Base;

using Lantavex.Entity;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System;

namespace JalnoTro
{
  public class dooropening : BaseModel, IKeyEquatable<dooropening>,
      IComparableByKey<dooropening>

  {
    private int _dooropeningid;
    /// <summary>
    /// The person key, device and person ids are nullable, so an opening can be recorded without
    /// them; controllerid is required.
    /// </summary>
    private System.Nullable<int> _personkeyid;
    private System.Nullable<int> _authentdeviceid;
    private int _controllerid;
    /// <summary>
    /// A plain bool, so every row carries either true or false.
    /// </summary>
    private bool _accepted;
    private System.DateTime _requesttime;
    /// <summary>
    /// Nullable, unlike requesttime and dbwritetime, so a row can have no response time.
    /// </summary>
    private System.Nullable<System.DateTime> _responsetime;
    private System.DateTime _dbwritetime;
    private System.Nullable<int> _personid;
    /// <summary>
    /// Nullable floats, so a missing statistic stays distinct from a value of 0.
    /// </summary>
    private System.Nullable<float> _chipreadmeandt;
    private System.Nullable<float> _chipreadstandarddev;
    private JalnoTro.authentdevice _authentdevice;
    private JalnoTro.controller _controller;
    private JalnoTro.person _person;
    private JalnoTro.personkey _personkey;

    public int dooropeningid {
      get {
        return _dooropeningid;
      }
      set {
        SetProperty<int>(ref _dooropeningid, value, "dooropeningid");
      }
    }

    public System.Nullable<int> personkeyid {
      get {
        return _personkeyid;
      }
      set {
        SetProperty<System.Nullable<int>>(ref _personkeyid, value, "personkeyid");
      }
    }

    public System.Nullable<int> authentdeviceid {
      get {
        return _authentdeviceid;
      }
      set {
        SetProperty<System.Nullable<int>>(ref _authentdeviceid, value, "authentdeviceid");
      }
    }

    public int controllerid {
      get {
        return _controllerid;
      }
      set {
        SetProperty<int>(ref _controllerid, value, "controllerid");
      }
    }

    public bool accepted {
      get {
        return _accepted;
      }
      set {
        SetProperty<bool>(ref _accepted, value, "accepted");
      }
    }

    public System.DateTime requesttime {
      get {
        return _requesttime;
      }
      set {
        SetProperty<System.DateTime>(ref _requesttime, value, "requesttime");
      }
    }

    public System.Nullable<System.DateTime> responsetime {
      get {
        return _responsetime;
      }
      set {
        SetProperty<System.Nullable<System.DateTime>>(ref _responsetime, value, "responsetime");
      }
    }

    public System.DateTime dbwritetime {
      get {
        return _dbwritetime;
      }
      set {
        SetProperty<System.DateTime>(ref _dbwritetime, value, "dbwritetime");
      }
    }

    /// <summary>
    /// The person is stored here as well as through personkeyid, and nothing in this class checks
    /// that the two agree.
    /// </summary>
    public System.Nullable<int> personid {
      get {
        return _personid;
      }
      set {
        SetProperty<System.Nullable<int>>(ref _personid, value, "personid");
      }
    }

    public System.Nullable<float> chipreadmeandt {
      get {
        return _chipreadmeandt;
      }
      set {
        SetProperty<System.Nullable<float>>(ref _chipreadmeandt, value, "chipreadmeandt");
      }
    }

    public System.Nullable<float> chipreadstandarddev {
      get {
        return _chipreadstandarddev;
      }
      set {
        SetProperty<System.Nullable<float>>(ref _chipreadstandarddev, value, "chipreadstandarddev");
      }
    }

    /// <summary>
    /// This class does not keep the navigation properties consistent with their id fields.
    /// </summary>
    public virtual JalnoTro.authentdevice authentdevice {
      get {
        return _authentdevice;
      }
      set {
        SetProperty<JalnoTro.authentdevice>(ref _authentdevice, value, "authentdevice");
      }
    }

    public virtual JalnoTro.controller controller {
      get {
        return _controller;
      }
      set {
        SetProperty<JalnoTro.controller>(ref _controller, value, "controller");
      }
    }

    public virtual JalnoTro.person person {
      get {
        return _person;
      }
      set {
        SetProperty<JalnoTro.person>(ref _person, value, "person");
      }
    }

    public virtual JalnoTro.personkey personkey {
      get {
        return _personkey;
      }
      set {
        SetProperty<JalnoTro.personkey>(ref _personkey, value, "personkey");
      }
    }

    /// <summary>
    /// Dereferences other, so it needs a non-null argument. Openings with the same id compare equal
    /// even if their times or acceptance differ.
    /// </summary>
    public bool KeyEquals(dooropening other)
    {
      return (dooropeningid == other.dooropeningid);
    }

    /// <summary>
    /// Example: for id 42 this matches rows whose dooropeningid is 42, with the id read from this
    /// instance when evaluated.
    /// </summary>
    public Expression<Func<dooropening, bool>> GetKeyComparer()
    {
      return (other => (other.dooropeningid == dooropeningid));
    }
  }
}
