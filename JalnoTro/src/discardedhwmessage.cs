/*
 * Entity recording a discarded hardware message, keyed by discardedhwmessageidint. It holds the
 * raw source IP bytes, the receive time, the raw payload bytes and a MsgDiscardReason value.
 */
using Lantavex.Base;

using Lantavex.Entity;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System;

namespace JalnoTro
{
    public class discardedhwmessage : BaseModel, IKeyEquatable<discardedhwmessage>,
      IComparableByKey<discardedhwmessage>
  {
    private int _discardedhwmessageidint;
    private byte[] _sourceip;
    private System.DateTime _receivetime;
    private byte[] _data;
    private JalnoTro.MsgDiscardReason _reason;

    public int discardedhwmessageidint {
      get {
        return _discardedhwmessageidint;
      }
      set {
        SetProperty<int>(ref _discardedhwmessageidint, value, "discardedhwmessageidint");
      }
    }

    /// <summary>
    /// SetProperty receives the array reference, so changing the contents of an array that is
    /// already set bypasses the setter.
    /// </summary>
    public byte[] sourceip {
      get {
        return _sourceip;
      }
      set {
        SetProperty<byte[]>(ref _sourceip, value, "sourceip");
      }
    }

    public System.DateTime receivetime {
      get {
        return _receivetime;
      }
      set {
        SetProperty<System.DateTime>(ref _receivetime, value, "receivetime");
      }
    }

    public byte[] data {
      get {
        return _data;
      }
      set {
        SetProperty<byte[]>(ref _data, value, "data");
      }
    }

    public JalnoTro.MsgDiscardReason reason {
      get {
        return _reason;
      }
      set {
        SetProperty<JalnoTro.MsgDiscardReason>(ref _reason, value, "reason");
      }
    }

    /// <summary>
    /// Compares only the id; source, time, payload and reason are ignored.
    /// </summary>
    public bool KeyEquals(discardedhwmessage other)
    {
      return (discardedhwmessageidint == other.discardedhwmessageidint);
    }

    /// <summary>
    /// The key is read from this instance when the expression runs, so changing the id later
    /// changes what it matches.
    /// </summary>
    public Expression<Func<discardedhwmessage, bool>> GetKeyComparer()
    {
      return (other => (other.discardedhwmessageidint == discardedhwmessageidint));
    }
  }
}
