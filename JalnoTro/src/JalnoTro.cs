/*
 * Data classes deriving from BaseModel, each storing every property in a private backing field
 * that is written through SetProperty, so whatever that BaseModel method does on assignment
 * applies uniformly. Each class states its identity twice: KeyEquals compares two loaded instances
 * in memory, and GetKeyComparer returns the same test as an expression tree that a LINQ provider
 * such as Entity Framework can translate into a query. Navigation properties are virtual, and
 * collection navigations start as empty ObservableCollection instances created in the
 * constructors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;
using Lantavex.Base;
using System.Linq.Expressions;
using Lantavex.Entity;
using System.Data.Entity;
using Csbehere.commoncs;

namespace JalnoTro {    
    /// <summary>
    /// Key is a composite of eight fields: vacationid, both dates, both times, persondutyid,
    /// activityid and createdat; daycount, hours, note, externalid, the change fields and
    /// presauthid are left out, so two instances differing only in those still count as the same
    /// record.
    /// </summary>
    public class vacationinfo : BaseModel, IKeyEquatable<vacationinfo>, IComparableByKey<vacationinfo> {
        private decimal? _daycount;
        private int _vacationid;
        private DateTime _datefrom;
        private DateTime _dateto;
        private decimal _timefrom;
        private decimal _timeto;
        private int _persondutyid;
        private decimal? _hours;
        private int _activityid;
        private int? _createdby;
        private DateTime _createdat;
        private int? _lastchangedby;
        private DateTime? _lastchangedatat;
        private string _note;
        private string _externalid;
        private int? _presauthid;
        public decimal? daycount { get => _daycount; set => this.SetProperty(ref _daycount, value); }
        public int vacationid { get => _vacationid; set => this.SetProperty(ref _vacationid, value); }
        public DateTime datefrom { get => _datefrom; set => this.SetProperty(ref _datefrom, value); }
        public DateTime dateto { get => _dateto; set => this.SetProperty(ref _dateto, value); }
        public decimal timefrom { get => _timefrom; set => this.SetProperty(ref _timefrom, value); }
        public decimal timeto { get => _timeto; set => this.SetProperty(ref _timeto, value); }
        public int persondutyid { get => _persondutyid; set => this.SetProperty(ref _persondutyid, value); }
        public decimal? hours { get => _hours; set => this.SetProperty(ref _hours, value); }
        public int activityid { get => _activityid; set => this.SetProperty(ref _activityid, value); }
        public int? createdby { get => _createdby; set => this.SetProperty(ref _createdby, value); }
        public DateTime createdat { get => _createdat; set => this.SetProperty(ref _createdat, value); }
        public int? lastchangedby { get => _lastchangedby; set => this.SetProperty(ref _lastchangedby, value); }
        public DateTime? lastchangedatat { get => _lastchangedatat; set => this.SetProperty(ref _lastchangedatat, value); }
        public string note { get => _note; set => this.SetProperty(ref _note, value); }
        public string externalid { get => _externalid; set => this.SetProperty(ref _externalid, value); }
        public int? presauthid { get => _presauthid; set => this.SetProperty(ref _presauthid, value); }
        /// <summary>
        /// other must not be null, since each field is read from it directly. Decimal comparison is
        /// numeric, so a timefrom of 8.0m equals 8m; DateTime comparison uses ticks only, so equal
        /// instants with different Kind still match.
        /// </summary>
        public bool KeyEquals(vacationinfo other) {
            return vacationid == other.vacationid
                && datefrom == other.datefrom
                && dateto == other.dateto
                && timefrom == other.timefrom
                && timeto == other.timeto
                && persondutyid == other.persondutyid
                && activityid == other.activityid
                && createdat == other.createdat;
        }
        /// <summary>
        /// Builds the same eight-field test as KeyEquals; the lambda captures this, so the current
        /// instance's values are read when the expression is evaluated or translated, not when it
        /// is built. Keep its field list identical to KeyEquals, or in-memory and query matching
        /// will disagree.
        /// </summary>
        public Expression<Func<vacationinfo, bool>> GetKeyComparer() {
            return other => (vacationid == other.vacationid && datefrom == other.datefrom && dateto == other.dateto && timefrom == other.timefrom && timeto == other.timeto && persondutyid == other.persondutyid && activityid == other.activityid && createdat == other.createdat);
        }
    }
    /// <summary>
    /// Keyed by vacationid alone, so two notifications with the same vacationid are treated as the
    /// same record regardless of state or timestamps.
    /// </summary>
    public class vacationnotification : BaseModel, IKeyEquatable<vacationnotification>, IComparableByKey<vacationnotification> {
        private int _vacationid;
        private short _notificationstate;
        private DateTime? _mailstart;
        private DateTime? _mailend;
        private DateTime? _applicationnotification;
        private vacation _vacation;
        public int vacationid { get => _vacationid; set => this.SetProperty(ref _vacationid, value); }
        public short notificationstate { get => _notificationstate; set => this.SetProperty(ref _notificationstate, value); }
        public DateTime? mailstart { get => _mailstart; set => this.SetProperty(ref _mailstart, value); }
        public DateTime? mailend { get => _mailend; set => this.SetProperty(ref _mailend, value); }
        public DateTime? applicationnotification { get => _applicationnotification; set => this.SetProperty(ref _applicationnotification, value); }
        public virtual vacation vacation { get => _vacation; set => this.SetProperty(ref _vacation, value); }
        /// <summary>
        /// Example: instances with vacationid 5, one with notificationstate 0 and one with 2,
        /// compare equal.
        /// </summary>
        public bool KeyEquals(vacationnotification other) {
            return vacationid == other.vacationid;
        }
        public Expression<Func<vacationnotification, bool>> GetKeyComparer() {
            return other => (vacationid == other.vacationid);
        }
    }
    /// <summary>
    /// Key is the ordered pair of masterpersonid and relatedpersonid, with editable left out; the
    /// pair is directional, so (1, 2) and (2, 1) are different keys.
    /// </summary>
    public class visibleperson : BaseModel, IKeyEquatable<visibleperson>, IComparableByKey<visibleperson> {
        private int _masterpersonid;
        private int _relatedpersonid;
        private bool _editable;
        private person _relatedperson;
        private person _masterperson;
        public int masterpersonid { get => _masterpersonid; set => this.SetProperty(ref _masterpersonid, value); }
        public int relatedpersonid { get => _relatedpersonid; set => this.SetProperty(ref _relatedpersonid, value); }
        public bool editable { get => _editable; set => this.SetProperty(ref _editable, value); }
        public virtual person relatedperson { get => _relatedperson; set => this.SetProperty(ref _relatedperson, value); }
        public virtual person masterperson { get => _masterperson; set => this.SetProperty(ref _masterperson, value); }
        /// <summary>
        /// Same two fields as GetKeyComparer below; other must not be null.
        /// </summary>
        public bool KeyEquals(visibleperson other) {
            return masterpersonid == other.masterpersonid
                && relatedpersonid == other.relatedpersonid;
        }
        public Expression<Func<visibleperson, bool>> GetKeyComparer() {
            return other => (masterpersonid == other.masterpersonid && relatedpersonid == other.relatedpersonid);
        }
    }
    /// <summary>
    /// Keyed by personkeyid only; the stored wiegand26code bytes, personid, persondutyid and the
    /// rest do not affect KeyEquals or GetKeyComparer, so two rows with different codes but the
    /// same personkeyid match.
    /// </summary>
    public class wiegand26codes : BaseModel, IKeyEquatable<wiegand26codes>, IComparableByKey<wiegand26codes> {
        private byte[] _wiegand26code;
        private int _personkeyid;
        private int? _personid;
        private short _keytechid;
        private string _name;
        private int? _persondutyid;
        private short _keytype;
        private personkey _personkey;
        public byte[] wiegand26code { get => _wiegand26code; set => this.SetProperty(ref _wiegand26code, value); }
        public int personkeyid { get => _personkeyid; set => this.SetProperty(ref _personkeyid, value); }
        public int? personid { get => _personid; set => this.SetProperty(ref _personid, value); }
        public short keytechid { get => _keytechid; set => this.SetProperty(ref _keytechid, value); }
        public string name { get => _name; set => this.SetProperty(ref _name, value); }
        public int? persondutyid { get => _persondutyid; set => this.SetProperty(ref _persondutyid, value); }
        public short keytype { get => _keytype; set => this.SetProperty(ref _keytype, value); }
        public virtual personkey personkey { get => _personkey; set => this.SetProperty(ref _personkey, value); }
        public bool KeyEquals(wiegand26codes other) {
            return personkeyid == other.personkeyid;
        }
        public Expression<Func<wiegand26codes, bool>> GetKeyComparer() {
            return other => (personkeyid == other.personkeyid);
        }
    }
    /// <summary>
    /// Each target comes as a flag plus an optional id, setactivity with activityid and setarea
    /// with areaid, each with its own navigation; keyed by wiegandid only.
    /// </summary>
    public class wiegandbutton : BaseModel, IKeyEquatable<wiegandbutton>, IComparableByKey<wiegandbutton> {
        private int _wiegandid;
        private bool _setactivity;
        private int? _activityid;
        private bool _setarea;
        private int? _areaid;
        private activity _activity;
        private area _area;
        public int wiegandid { get => _wiegandid; set => this.SetProperty(ref _wiegandid, value); }
        public bool setactivity { get => _setactivity; set => this.SetProperty(ref _setactivity, value); }
        public int? activityid { get => _activityid; set => this.SetProperty(ref _activityid, value); }
        public bool setarea { get => _setarea; set => this.SetProperty(ref _setarea, value); }
        public int? areaid { get => _areaid; set => this.SetProperty(ref _areaid, value); }
        public virtual activity activity { get => _activity; set => this.SetProperty(ref _activity, value); }
        public virtual area area { get => _area; set => this.SetProperty(ref _area, value); }
        public bool KeyEquals(wiegandbutton other) {
            return wiegandid == other.wiegandid;
        }
        public Expression<Func<wiegandbutton, bool>> GetKeyComparer() {
            return other => (wiegandid == other.wiegandid);
        }
    }
    /// <summary>
    /// Keyed by worktimechangeid alone; identity ignores every other field, including changetype
    /// and the time range.
    /// </summary>
    public class worktimechange : BaseModel, IKeyEquatable<worktimechange>, IComparableByKey<worktimechange> {
        private int _worktimechangeid;
        private int? _madeby;
        private DateTime _madeat;
        private int _personid;
        private int? _areaid;
        private int? _activityid;
        private DateTime? _startdatetime;
        private DateTime? _enddatetime;
        private WorkTimeChangeType _changetype;
        private string _note;
        private int? _presauthid;
        private System.Collections.Generic.ICollection<authentication> _authentications;
        private System.Collections.Generic.ICollection<authentication> _authentications1;
        private person _person1;
        private activity _activity;
        private area _area;
        private person _person2;
        private presenceauthorization _presauth;
        /// <summary>
        /// Fills both authentication collections with empty ObservableCollection instances, so code
        /// on a new object can add to them without a null check; the assignment goes through the
        /// setters and thus through SetProperty.
        /// </summary>
        public worktimechange() {
            this.authentications = new System.Collections.ObjectModel.ObservableCollection<authentication>();
            this.authentications1 = new System.Collections.ObjectModel.ObservableCollection<authentication>();
        }
        public int worktimechangeid { get => _worktimechangeid; set => this.SetProperty(ref _worktimechangeid, value); }
        public int? madeby { get => _madeby; set => this.SetProperty(ref _madeby, value); }
        public DateTime madeat { get => _madeat; set => this.SetProperty(ref _madeat, value); }
        public int personid { get => _personid; set => this.SetProperty(ref _personid, value); }
        public int? areaid { get => _areaid; set => this.SetProperty(ref _areaid, value); }
        public int? activityid { get => _activityid; set => this.SetProperty(ref _activityid, value); }
        /// <summary>
        /// Neither setter checks that enddatetime follows startdatetime, and both may be null.
        /// </summary>
        public DateTime? startdatetime { get => _startdatetime; set => this.SetProperty(ref _startdatetime, value); }
        public DateTime? enddatetime { get => _enddatetime; set => this.SetProperty(ref _enddatetime, value); }
        public WorkTimeChangeType changetype { get => _changetype; set => this.SetProperty(ref _changetype, value); }
        public string note { get => _note; set => this.SetProperty(ref _note, value); }
        public int? presauthid { get => _presauthid; set => this.SetProperty(ref _presauthid, value); }
        /// <summary>
        /// Virtual, so Entity Framework proxies can override it for lazy loading; assigning null
        /// here replaces the empty default the constructor set.
        /// </summary>
        public virtual System.Collections.Generic.ICollection<authentication> authentications { get => _authentications; set => this.SetProperty(ref _authentications, value); }
        public virtual System.Collections.Generic.ICollection<authentication> authentications1 { get => _authentications1; set => this.SetProperty(ref _authentications1, value); }
        public virtual person person1 { get => _person1; set => this.SetProperty(ref _person1, value); }
        public virtual activity activity { get => _activity; set => this.SetProperty(ref _activity, value); }
        public virtual area area { get => _area; set => this.SetProperty(ref _area, value); }
        public virtual person person2 { get => _person2; set => this.SetProperty(ref _person2, value); }
        public virtual presenceauthorization presauth { get => _presauth; set => this.SetProperty(ref _presauth, value); }
        public bool KeyEquals(worktimechange other) {
            return worktimechangeid == other.worktimechangeid;
        }
        public Expression<Func<worktimechange, bool>> GetKeyComparer() {
            return other => (worktimechangeid == other.worktimechangeid);
        }
    }
    /// <summary>
    /// Holds separate enter and leave settings, each an extra time, a rounding unit and a minimum
    /// delay, plus an optional pause rule made of createpause_after, createpause_length and
    /// createpause_activityid with its activity navigation.
    /// </summary>
    public class worktimerounding : BaseModel, IKeyEquatable<worktimerounding>, IComparableByKey<worktimerounding> {
        private int _worktimeroundingid;
        private string _name;
        private TimeSpan _extratime_enter;
        private TimeSpan _extratime_leave;
        private RoundingUnit _roundingunit_enter;
        private RoundingUnit _roundingunit_leave;
        private TimeSpan _minimumdelayforleaverounding;
        private TimeSpan _minimumdelayforenterrounding;
        /// <summary>
        /// Nullable, unlike the enter and leave settings, which always hold a TimeSpan that is
        /// TimeSpan.Zero on a new instance.
        /// </summary>
        private TimeSpan? _createpause_after;
        private TimeSpan? _createpause_length;
        private int? _createpause_activityid;
        private activity _activity;
        private System.Collections.Generic.ICollection<team> _teams;
        private System.Collections.Generic.ICollection<person> _persons;
        private System.Collections.Generic.ICollection<activityxform> _activityxforms;
        /// <summary>
        /// Starts teams, persons and activityxforms as empty ObservableCollection instances so the
        /// three collection navigations are not null right after construction.
        /// </summary>
        public worktimerounding() {
            this.teams = new System.Collections.ObjectModel.ObservableCollection<team>();
            this.persons = new System.Collections.ObjectModel.ObservableCollection<person>();
            this.activityxforms = new System.Collections.ObjectModel.ObservableCollection<activityxform>();
        }
        public int worktimeroundingid { get => _worktimeroundingid; set => this.SetProperty(ref _worktimeroundingid, value); }
        public string name { get => _name; set => this.SetProperty(ref _name, value); }
        public TimeSpan extratime_enter { get => _extratime_enter; set => this.SetProperty(ref _extratime_enter, value); }
        public TimeSpan extratime_leave { get => _extratime_leave; set => this.SetProperty(ref _extratime_leave, value); }
        public RoundingUnit roundingunit_enter { get => _roundingunit_enter; set => this.SetProperty(ref _roundingunit_enter, value); }
        public RoundingUnit roundingunit_leave { get => _roundingunit_leave; set => this.SetProperty(ref _roundingunit_leave, value); }
        public TimeSpan minimumdelayforleaverounding { get => _minimumdelayforleaverounding; set => this.SetProperty(ref _minimumdelayforleaverounding, value); }
        public TimeSpan minimumdelayforenterrounding { get => _minimumdelayforenterrounding; set => this.SetProperty(ref _minimumdelayforenterrounding, value); }
        public TimeSpan? createpause_after { get => _createpause_after; set => this.SetProperty(ref _createpause_after, value); }
        public TimeSpan? createpause_length { get => _createpause_length; set => this.SetProperty(ref _createpause_length, value); }
        public int? createpause_activityid { get => _createpause_activityid; set => this.SetProperty(ref _createpause_activityid, value); }
        public virtual activity activity { get => _activity; set => this.SetProperty(ref _activity, value); }
        public virtual System.Collections.Generic.ICollection<team> teams { get => _teams; set => this.SetProperty(ref _teams, value); }
        public virtual System.Collections.Generic.ICollection<person> persons { get => _persons; set => this.SetProperty(ref _persons, value); }
        public virtual System.Collections.Generic.ICollection<activityxform> activityxforms { get => _activityxforms; set => this.SetProperty(ref _activityxforms, value); }
        /// <summary>
        /// Two roundings with the same id but different names or settings compare equal.
        /// </summary>
        public bool KeyEquals(worktimerounding other) {
            return worktimeroundingid == other.worktimeroundingid;
        }
        /// <summary>
        /// Same single-field test as KeyEquals in a form a LINQ provider can translate; the id is
        /// read from this instance when the expression is evaluated.
        /// </summary>
        public Expression<Func<worktimerounding, bool>> GetKeyComparer() {
            return other => (worktimeroundingid == other.worktimeroundingid);
        }
    }
}
