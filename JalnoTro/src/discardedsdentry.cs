/*
 * Entity summarizing discarded entries of one DiscardedSdEntryType for a controller. It holds a
 * from and to time range, a count, and a navigation to the controller, keyed by
 * discardedsdentryid.
 */
using Lantavex.Base;

using Lantavex.Entity;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System;

namespace JalnoTro
{
    public class discardedsdentry : BaseModel, IKeyEquatable<discardedsdentry>,
      IComparableByKey<discardedsdentry>
  {
    private int _discardedsdentryid;
    private int _controllerid;
    private JalnoTro.DiscardedSdEntryType _entrytype;
    private System.DateTime _discardedfrom;
    private System.DateTime _discardedto;
    private int _discardedcount;
    /// <summary>
    /// Navigation for controllerid; this class does not keep the two in sync, so each can be set
    /// independently.
    /// </summary>
    private JalnoTro.controller _controller;

    public int discardedsdentryid {
      get {
        return _discardedsdentryid;
      }
      set {
        SetProperty<int>(ref _discardedsdentryid, value, "discardedsdentryid");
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

    public JalnoTro.DiscardedSdEntryType entrytype {
      get {
        return _entrytype;
      }
      set {
        SetProperty<JalnoTro.DiscardedSdEntryType>(ref _entrytype, value, "entrytype");
      }
    }

    /// <summary>
    /// The class accepts any pair of times and does not enforce the order of discardedfrom and
    /// discardedto.
    /// </summary>
    public System.DateTime discardedfrom {
      get {
        return _discardedfrom;
      }
      set {
        SetProperty<System.DateTime>(ref _discardedfrom, value, "discardedfrom");
      }
    }

    public System.DateTime discardedto {
      get {
        return _discardedto;
      }
      set {
        SetProperty<System.DateTime>(ref _discardedto, value, "discardedto");
      }
    }

    /// <summary>
    /// A plain int with no bounds check in the setter.
    /// </summary>
    public int discardedcount {
      get {
        return _discardedcount;
      }
      set {
        SetProperty<int>(ref _discardedcount, value, "discardedcount");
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

    /// <summary>
    /// Dereferences other, so it needs a non-null argument. Two entries with the same id are equal
    /// even if their controller, range or count differ.
    /// </summary>
    public bool KeyEquals(discardedsdentry other)
    {
      return (discardedsdentryid == other.discardedsdentryid);
    }

    /// <summary>
    /// Example: for id 3, the expression matches only rows whose discardedsdentryid is 3, read from
    /// this instance when evaluated.
    /// </summary>
    public Expression<Func<discardedsdentry, bool>> GetKeyComparer()
    {
      return (other => (other.discardedsdentryid == discardedsdentryid));
    }
  }
}
