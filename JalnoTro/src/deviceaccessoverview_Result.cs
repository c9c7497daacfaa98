/*
 * Result row holding an authentication device id, a person id, and a nullable person key id and
 * allowed flag. Unlike the keyed entities, it defines no key comparison. Each property assignment
 * goes through BaseModel.SetProperty.
 */
using Lantavex.Base;

using Lantavex.Entity;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System;

namespace JalnoTro
{
    public class deviceaccessoverview_Result : BaseModel
  {
    private int _authentdeviceid;
    private int _personid;
    private System.Nullable<int> _personkeyid;
    private System.Nullable<bool> _allowed;

    public int authentdeviceid {
      get {
        return _authentdeviceid;
      }
      set {
        SetProperty<int>(ref _authentdeviceid, value, "authentdeviceid");
      }
    }

    public int personid {
      get {
        return _personid;
      }
      set {
        SetProperty<int>(ref _personid, value, "personid");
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

    /// <summary>
    /// Nullable, so a row can carry no allowed or denied value at all.
    /// </summary>
    public System.Nullable<bool> allowed {
      get {
        return _allowed;
      }
      set {
        SetProperty<System.Nullable<bool>>(ref _allowed, value, "allowed");
      }
    }
  }
}
