/*
 * Defines plain data records for roles, schedules, jobs, events, signals, teams, terminal buttons
 * and UDP traffic. All fourteen classes derive from BaseModel and keep their values in private
 * backing fields, and every property setter writes through SetProperty with the property's own
 * name. Eleven of the classes also expose a key in two forms. KeyEquals compares two in-memory
 * instances on the key fields. GetKeyComparer returns the same test as an expression tree that
 * captures this instance, and each class keeps both methods on the identical field set. The three
 * remaining classes have no key methods and only hold values, and navigation objects sit beside
 * their id fields without being linked to them.
 */
namespace JalnoTro
{
    using Lantavex.Base;
    using Lantavex.Entity;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq.Expressions;

    #region Classes

    /// <summary>
    /// Keyed on roleid alone, so two instances for the same role count as one record whatever their
    /// accesstype or schedules. For example, roleid 7 with weekscheduleid 3 and roleid 7 with
    /// advancedscheduleid 9 pass KeyEquals.
    /// </summary>
    public class rolenoarea
      : BaseModel
      , IKeyEquatable<rolenoarea>
      , IComparableByKey<rolenoarea>
    {
        /// <summary>
        /// Backing fields read directly by the getters and by the key methods; each one changes
        /// only through its property's setter.
        /// </summary>
        private int _roleid;
        private NoAreaAccessType _accesstype;
        /// <summary>
        /// Both schedule ids are nullable, so a record can name a week schedule, an advanced
        /// schedule, both or neither; nothing in this class enforces a choice between them.
        /// </summary>
        private Nullable<int> _weekscheduleid;
        private Nullable<int> _advancedscheduleid;
        /// <summary>
        /// Nullable reference date stored beside the advanced schedule id; this class does not
        /// require it to be set when advancedscheduleid is.
        /// </summary>
        private Nullable<DateTime> _advancedschedulerefdate;
        private advancedschedule _advancedschedule;
        private role _role;
        private weekschedule _weekschedule;

        public int roleid
        {
            get
            {
                return _roleid;
            }
            set
            {
                // Passes a reference to the backing field plus the property name as a string
                // literal; the literal is the only link to the name, so it must be changed by hand
                // if the property is renamed.
                SetProperty(ref _roleid, value, "roleid");
            }
        }
        public NoAreaAccessType accesstype
        {
            get
            {
                return _accesstype;
            }
            set
            {
                SetProperty(ref _accesstype, value, "accesstype");
            }
        }
        public Nullable<int> weekscheduleid
        {
            get
            {
                return _weekscheduleid;
            }
            set
            {
                SetProperty(ref _weekscheduleid, value, "weekscheduleid");
            }
        }
        public Nullable<int> advancedscheduleid
        {
            get
            {
                return _advancedscheduleid;
            }
            set
            {
                SetProperty(ref _advancedscheduleid, value, "advancedscheduleid");
            }
        }
        public Nullable<DateTime> advancedschedulerefdate
        {
            get
            {
                return _advancedschedulerefdate;
            }
            set
            {
                SetProperty(ref _advancedschedulerefdate, value, "advancedschedulerefdate");
            }
        }

        /// <summary>
        /// The object properties are set separately from their id properties. Neither setter
        /// touches the other's field, so advancedschedule and advancedscheduleid can disagree
        /// unless the caller keeps them in step.
        /// </summary>
        public virtual advancedschedule advancedschedule
        {
            get
            {
                return _advancedschedule;
            }
            set
            {
                SetProperty(ref _advancedschedule, value, "advancedschedule");
            }
        }
        public virtual role role
        {
            get
            {
                return _role;
            }
            set
            {
                SetProperty(ref _role, value, "role");
            }
        }
        public virtual weekschedule weekschedule
        {
            get
            {
                return _weekschedule;
            }
            set
            {
                SetProperty(ref _weekschedule, value, "weekschedule");
            }
        }

        /// <summary>
        /// Reads other directly, so other must not be null or a NullReferenceException is thrown;
        /// accesstype, schedule ids and navigation objects take no part.
        /// </summary>
        public bool KeyEquals(rolenoarea other)
        {
            return (this.roleid == other.roleid);
        }

        /// <summary>
        /// Returns an expression tree rather than a delegate, so it can be inspected, compiled or
        /// translated by a LINQ provider. The lambda captures this, so roleid is read when the
        /// expression is evaluated or translated, not when it is built; changing this.roleid
        /// afterwards changes what the expression matches.
        /// </summary>
        public Expression<Func<rolenoarea, bool>> GetKeyComparer()
        {
            return other => (this.roleid == other.roleid);
        }
    }

    /// <summary>
    /// Keyed on all three scalar fields, so direction and kind both matter. Master 1, relationtype
    /// R, related 2 does not match master 2, R, related 1, and the same pair of roles under two
    /// different relation types gives two distinct keys.
    /// </summary>
    public class rolerole
      : BaseModel
      , IKeyEquatable<rolerole>
      , IComparableByKey<rolerole>
    {
        private int _masterroleid;
        private RelationType _relationtype;
        private int _relatedroleid;
        private role _masterrole;
        private role _relatedrole;

        public int masterroleid
        {
            get
            {
                return _masterroleid;
            }
            set
            {
                SetProperty(ref _masterroleid, value, "masterroleid");
            }
        }
        public RelationType relationtype
        {
            get
            {
                return _relationtype;
            }
            set
            {
                SetProperty(ref _relationtype, value, "relationtype");
            }
        }
        public int relatedroleid
        {
            get
            {
                return _relatedroleid;
            }
            set
            {
                SetProperty(ref _relatedroleid, value, "relatedroleid");
            }
        }

        /// <summary>
        /// Both navigation properties are of type role. masterrole pairs with masterroleid and
        /// relatedrole with relatedroleid, and each is set on its own without updating its id.
        /// </summary>
        public virtual role masterrole
        {
            get
            {
                return _masterrole;
            }
            set
            {
                SetProperty(ref _masterrole, value, "masterrole");
            }
        }
        public virtual role relatedrole
        {
            get
            {
                return _relatedrole;
            }
            set
            {
                SetProperty(ref _relatedrole, value, "relatedrole");
            }
        }

        /// <summary>
        /// All three comparisons must hold; &amp;&amp; stops at the first mismatch. other must be
        /// non-null.
        /// </summary>
        public bool KeyEquals(rolerole other)
        {
            return (this.masterroleid == other.masterroleid)
                && (this.relationtype == other.relationtype)
                && (this.relatedroleid == other.relatedroleid);
        }

        /// <summary>
        /// Mirrors KeyEquals field for field. Adding a key field to only one of the two methods
        /// would make in-memory matches and expression matches disagree.
        /// </summary>
        public Expression<Func<rolerole, bool>> GetKeyComparer()
        {
            return other => (this.masterroleid == other.masterroleid)
                         && (this.relationtype == other.relationtype)
                         && (this.relatedroleid == other.relatedroleid);
        }
    }

    /// <summary>
    /// Keyed on the pair roleid and terminalbuttonid; accesstype and the schedule fields are
    /// payload that both key methods ignore. For example, (3, 10) and (3, 11) are different keys,
    /// while two (3, 10) records with different accesstype values are key-equal.
    /// </summary>
    public class roleterminalbutton
      : BaseModel
      , IKeyEquatable<roleterminalbutton>
      , IComparableByKey<roleterminalbutton>
    {
        private int _roleid;
        private int _terminalbuttonid;
        private TerminalButtonAccessType _accesstype;
        private Nullable<int> _weekscheduleid;
        /// <summary>
        /// Same nullable schedule layout as rolenoarea: either schedule id, both or none may be
        /// set.
        /// </summary>
        private Nullable<int> _advancedscheduleid;
        private Nullable<DateTime> _advancedschedulerefdate;
        private advancedschedule _advancedschedule;
        private role _role;
        private terminal_buttons _terminal_buttons;
        private weekschedule _weekschedule;

        public int roleid
        {
            get
            {
                return _roleid;
            }
            set
            {
                SetProperty(ref _roleid, value, "roleid");
            }
        }
        public int terminalbuttonid
        {
            get
            {
                return _terminalbuttonid;
            }
            set
            {
                SetProperty(ref _terminalbuttonid, value, "terminalbuttonid");
            }
        }
        public TerminalButtonAccessType accesstype
        {
            get
            {
                return _accesstype;
            }
            set
            {
                SetProperty(ref _accesstype, value, "accesstype");
            }
        }
        public Nullable<int> weekscheduleid
        {
            get
            {
                return _weekscheduleid;
            }
            set
            {
                SetProperty(ref _weekscheduleid, value, "weekscheduleid");
            }
        }
        public Nullable<int> advancedscheduleid
        {
            get
            {
                return _advancedscheduleid;
            }
            set
            {
                SetProperty(ref _advancedscheduleid, value, "advancedscheduleid");
            }
        }
        public Nullable<DateTime> advancedschedulerefdate
        {
            get
            {
                return _advancedschedulerefdate;
            }
            set
            {
                SetProperty(ref _advancedschedulerefdate, value, "advancedschedulerefdate");
            }
        }

        public virtual advancedschedule advancedschedule
        {
            get
            {
                return _advancedschedule;
            }
            set
            {
                SetProperty(ref _advancedschedule, value, "advancedschedule");
            }
        }
        public virtual role role
        {
            get
            {
                return _role;
            }
            set
            {
                SetProperty(ref _role, value, "role");
            }
        }
        /// <summary>
        /// Navigation object paired with terminalbuttonid; setting one leaves the other unchanged.
        /// </summary>
        public virtual terminal_buttons terminal_buttons
        {
            get
            {
                return _terminal_buttons;
            }
            set
            {
                SetProperty(ref _terminal_buttons, value, "terminal_buttons");
            }
        }
        public virtual weekschedule weekschedule
        {
            get
            {
                return _weekschedule;
            }
            set
            {
                SetProperty(ref _weekschedule, value, "weekschedule");
            }
        }

        /// <summary>
        /// Both ids must match; other must not be null.
        /// </summary>
        public bool KeyEquals(roleterminalbutton other)
        {
            return (this.roleid == other.roleid)
                && (this.terminalbuttonid == other.terminalbuttonid);
        }

        /// <summary>
        /// Uses the same two fields as KeyEquals, and captures this, so the ids are read when the
        /// expression is evaluated.
        /// </summary>
        public Expression<Func<roleterminalbutton, bool>> GetKeyComparer()
        {
            return other => (this.roleid == other.roleid)
                         && (this.terminalbuttonid == other.terminalbuttonid);
        }
    }

    /// <summary>
    /// Keyed on scheduledjobid; friendlyname, notifyiffailed and the execution list play no part in
    /// matching.
    /// </summary>
    public class scheduledjob
      : BaseModel
      , IKeyEquatable<scheduledjob>
      , IComparableByKey<scheduledjob>
    {
        private int _scheduledjobid;
        private string _friendlyname;
        private bool _notifyiffailed;
        /// <summary>
        /// Typed as ICollection, so any collection implementation may be assigned through the
        /// property.
        /// </summary>
        private ICollection<executioninfo> _executioninfoes;

        /// <summary>
        /// Starts every new instance with an empty ObservableCollection, so executioninfoes can be
        /// enumerated or added to without a null check until a caller assigns something else. The
        /// assignment goes through the property, so it passes through SetProperty like any later
        /// change.
        /// </summary>
        public scheduledjob()
        {
            this.executioninfoes = new System.Collections.ObjectModel.ObservableCollection<executioninfo>();
        }

        public int scheduledjobid
        {
            get
            {
                return _scheduledjobid;
            }
            set
            {
                SetProperty(ref _scheduledjobid, value, "scheduledjobid");
            }
        }
        public string friendlyname
        {
            get
            {
                return _friendlyname;
            }
            set
            {
                SetProperty(ref _friendlyname, value, "friendlyname");
            }
        }
        public bool notifyiffailed
        {
            get
            {
                return _notifyiffailed;
            }
            set
            {
                SetProperty(ref _notifyiffailed, value, "notifyiffailed");
            }
        }

        /// <summary>
        /// The setter accepts any ICollection, including null, and replaces the collection made by
        /// the constructor.
        /// </summary>
        public virtual ICollection<executioninfo> executioninfoes
        {
            get
            {
                return _executioninfoes;
            }
            set
            {
                SetProperty(ref _executioninfoes, value, "executioninfoes");
            }
        }

        /// <summary>
        /// Compares ids only; two jobs with the same id but different names are key-equal. other
        /// must not be null.
        /// </summary>
        public bool KeyEquals(scheduledjob other)
        {
            return (this.scheduledjobid == other.scheduledjobid);
        }

        public Expression<Func<scheduledjob, bool>> GetKeyComparer()
        {
            return other => (this.scheduledjobid == other.scheduledjobid);
        }
    }

    /// <summary>
    /// Keyed on serviceeventid. eventtype is held as a raw short rather than an enum, and eventtext
    /// and dt are payload.
    /// </summary>
    public class serviceevent
      : BaseModel
      , IKeyEquatable<serviceevent>
      , IComparableByKey<serviceevent>
    {
        private int _serviceeventid;
        private short _eventtype;
        private string _eventtext;
        /// <summary>
        /// Non-nullable DateTime, so it holds default(DateTime), which is DateTime.MinValue, until
        /// it is assigned.
        /// </summary>
        private System.DateTime _dt;

        public int serviceeventid
        {
            get
            {
                return _serviceeventid;
            }
            set
            {
                SetProperty(ref _serviceeventid, value, "serviceeventid");
            }
        }
        public short eventtype
        {
            get
            {
                return _eventtype;
            }
            set
            {
                SetProperty(ref _eventtype, value, "eventtype");
            }
        }
        public string eventtext
        {
            get
            {
                return _eventtext;
            }
            set
            {
                SetProperty(ref _eventtext, value, "eventtext");
            }
        }
        public System.DateTime dt
        {
            get
            {
                return _dt;
            }
            set
            {
                SetProperty(ref _dt, value, "dt");
            }
        }

        /// <summary>
        /// Matches on serviceeventid alone; other must not be null.
        /// </summary>
        public bool KeyEquals(serviceevent other)
        {
            return (this.serviceeventid == other.serviceeventid);
        }

        public Expression<Func<serviceevent, bool>> GetKeyComparer()
        {
            return other => (this.serviceeventid == other.serviceeventid);
        }
    }

    /// <summary>
    /// Keyed on signalid. personkeyid and personid are nullable but authentdeviceid is not, so a
    /// signal always carries a device id but may name no person or no key.
    /// </summary>
    public class signal
      : BaseModel
      , IKeyEquatable<signal>
      , IComparableByKey<signal>
    {
        private int _signalid;
        private Nullable<int> _personkeyid;
        private Nullable<int> _personid;
        private int _authentdeviceid;
        /// <summary>
        /// Three non-nullable timestamps, each DateTime.MinValue until set; nothing in this class
        /// orders them or checks one against another.
        /// </summary>
        private System.DateTime _signaltime;
        private System.DateTime _responsetime;
        private System.DateTime _dbwritetime;
        /// <summary>
        /// Nullable floats that stay null when no value is supplied; this class computes neither of
        /// them.
        /// </summary>
        private Nullable<float> _chipreadmeandt;
        private Nullable<float> _chipreadstandarddev;
        /// <summary>
        /// Navigation objects for the three ids above. They are set independently of those ids, and
        /// person and personkey may be null just as their ids may.
        /// </summary>
        private authentdevice _authentdevice;
        private personkey _personkey;
        private person _person;

        public int signalid
        {
            get
            {
                return _signalid;
            }
            set
            {
                SetProperty(ref _signalid, value, "signalid");
            }
        }
        public Nullable<int> personkeyid
        {
            get
            {
                return _personkeyid;
            }
            set
            {
                SetProperty(ref _personkeyid, value, "personkeyid");
            }
        }
        public Nullable<int> personid
        {
            get
            {
                return _personid;
            }
            set
            {
                SetProperty(ref _personid, value, "personid");
            }
        }
        public int authentdeviceid
        {
            get
            {
                return _authentdeviceid;
            }
            set
            {
                SetProperty(ref _authentdeviceid, value, "authentdeviceid");
            }
        }
        public System.DateTime signaltime
        {
            get
            {
                return _signaltime;
            }
            set
            {
                SetProperty(ref _signaltime, value, "signaltime");
            }
        }
        public System.DateTime responsetime
        {
            get
            {
                return _responsetime;
            }
            set
            {
                SetProperty(ref _responsetime, value, "responsetime");
            }
        }
        public System.DateTime dbwritetime
        {
            get
            {
                return _dbwritetime;
            }
            set
            {
                SetProperty(ref _dbwritetime, value, "dbwritetime");
            }
        }
        public Nullable<float> chipreadmeandt
        {
            get
            {
                return _chipreadmeandt;
            }
            set
            {
                SetProperty(ref _chipreadmeandt, value, "chipreadmeandt");
            }
        }
        public Nullable<float> chipreadstandarddev
        {
            get
            {
                return _chipreadstandarddev;
            }
            set
            {
                SetProperty(ref _chipreadstandarddev, value, "chipreadstandarddev");
            }
        }

        public virtual authentdevice authentdevice
        {
            get
            {
                return _authentdevice;
            }
            set
            {
                SetProperty(ref _authentdevice, value, "authentdevice");
            }
        }
        public virtual personkey personkey
        {
            get
            {
                return _personkey;
            }
            set
            {
                SetProperty(ref _personkey, value, "personkey");
            }
        }
        public virtual person person
        {
            get
            {
                return _person;
            }
            set
            {
                SetProperty(ref _person, value, "person");
            }
        }

        /// <summary>
        /// Compares signalid only; other must not be null.
        /// </summary>
        public bool KeyEquals(signal other)
        {
            return (this.signalid == other.signalid);
        }

        /// <summary>
        /// Captures this, so a later change to signalid changes what the returned expression
        /// matches.
        /// </summary>
        public Expression<Func<signal, bool>> GetKeyComparer()
        {
            return other => (this.signalid == other.signalid);
        }
    }

    /// <summary>
    /// Has no key interfaces and holds only a nullable version and a byte array.
    /// </summary>
    public class sp_helpdiagramdefinition_Result
      : BaseModel
    {
        private Nullable<int> _version;
        /// <summary>
        /// The getter returns the stored array itself, so changing its elements alters this
        /// object's data without going through the setter.
        /// </summary>
        private byte[] _definition;

        public Nullable<int> version
        {
            get
            {
                return _version;
            }
            set
            {
                SetProperty(ref _version, value, "version");
            }
        }
        public byte[] definition
        {
            get
            {
                return _definition;
            }
            set
            {
                SetProperty(ref _definition, value, "definition");
            }
        }
    }

    /// <summary>
    /// Has no key methods, and unlike the other classes its properties use PascalCase names. ID and
    /// OwnerID are non-nullable ints that read 0 until set.
    /// </summary>
    public class sp_helpdiagrams_Result
      : BaseModel
    {
        private string _database;
        private string _name;
        /// <summary>
        /// Backing field for ID; its SetProperty call passes "ID", not the field name.
        /// </summary>
        private int _iD;
        private string _owner;
        private int _ownerID;

        public string Database
        {
            get
            {
                return _database;
            }
            set
            {
                SetProperty(ref _database, value, "Database");
            }
        }
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                SetProperty(ref _name, value, "Name");
            }
        }
        public int ID
        {
            get
            {
                return _iD;
            }
            set
            {
                SetProperty(ref _iD, value, "ID");
            }
        }
        public string Owner
        {
            get
            {
                return _owner;
            }
            set
            {
                SetProperty(ref _owner, value, "Owner");
            }
        }
        public int OwnerID
        {
            get
            {
                return _ownerID;
            }
            set
            {
                SetProperty(ref _ownerID, value, "OwnerID");
            }
        }
    }

    /// <summary>
    /// Keyed on the alias string rather than teamid, so many aliases may point at one team while
    /// each alias text is its own key.
    /// </summary>
    public class teamalias
      : BaseModel
      , IKeyEquatable<teamalias>
      , IComparableByKey<teamalias>
    {
        private string _teamalias1;
        private int _teamid;
        private team _team;

        public string teamalias1
        {
            get
            {
                return _teamalias1;
            }
            set
            {
                SetProperty(ref _teamalias1, value, "teamalias1");
            }
        }
        public int teamid
        {
            get
            {
                return _teamid;
            }
            set
            {
                SetProperty(ref _teamid, value, "teamid");
            }
        }

        public virtual team team
        {
            get
            {
                return _team;
            }
            set
            {
                SetProperty(ref _team, value, "team");
            }
        }

        /// <summary>
        /// String == compares by value, ordinally and case-sensitively. "North" and "north" are
        /// different keys, and two null aliases compare equal. other itself must not be null.
        /// </summary>
        public bool KeyEquals(teamalias other)
        {
            return (this.teamalias1 == other.teamalias1);
        }

        /// <summary>
        /// Applies the same equality test as KeyEquals in expression form, capturing this so
        /// teamalias1 is read when the expression is evaluated.
        /// </summary>
        public Expression<Func<teamalias, bool>> GetKeyComparer()
        {
            return other => (this.teamalias1 == other.teamalias1);
        }
    }

    /// <summary>
    /// Keyed on terminalbuttonid plus ordernr, so activityid is payload and each position on a
    /// button holds one activity. For example, (button 4, ordernr 1, activity 9) and (4, 2, 9) are
    /// distinct, while (4, 1, 9) and (4, 1, 12) are key-equal.
    /// </summary>
    public class terminalbuttonactivity
      : BaseModel
      , IKeyEquatable<terminalbuttonactivity>
      , IComparableByKey<terminalbuttonactivity>
    {
        private int _terminalbuttonid;
        /// <summary>
        /// A short, so positions range from -32768 to 32767; this class sets no other bound on it.
        /// </summary>
        private short _ordernr;
        private int _activityid;
        private activity _activity;
        private terminal_buttons _terminal_buttons;

        public int terminalbuttonid
        {
            get
            {
                return _terminalbuttonid;
            }
            set
            {
                SetProperty(ref _terminalbuttonid, value, "terminalbuttonid");
            }
        }
        public short ordernr
        {
            get
            {
                return _ordernr;
            }
            set
            {
                SetProperty(ref _ordernr, value, "ordernr");
            }
        }
        public int activityid
        {
            get
            {
                return _activityid;
            }
            set
            {
                SetProperty(ref _activityid, value, "activityid");
            }
        }

        public virtual activity activity
        {
            get
            {
                return _activity;
            }
            set
            {
                SetProperty(ref _activity, value, "activity");
            }
        }
        public virtual terminal_buttons terminal_buttons
        {
            get
            {
                return _terminal_buttons;
            }
            set
            {
                SetProperty(ref _terminal_buttons, value, "terminal_buttons");
            }
        }

        /// <summary>
        /// Both parts of the key must match; other must not be null.
        /// </summary>
        public bool KeyEquals(terminalbuttonactivity other)
        {
            return (this.terminalbuttonid == other.terminalbuttonid)
                && (this.ordernr == other.ordernr);
        }

        public Expression<Func<terminalbuttonactivity, bool>> GetKeyComparer()
        {
            return other => (this.terminalbuttonid == other.terminalbuttonid)
                         && (this.ordernr == other.ordernr);
        }
    }

    /// <summary>
    /// Same fields and key shape as terminalbuttonactivity, but a separate type, so its KeyEquals
    /// and GetKeyComparer take only terminalbuttonprevactivity arguments.
    /// </summary>
    public class terminalbuttonprevactivity
      : BaseModel
      , IKeyEquatable<terminalbuttonprevactivity>
      , IComparableByKey<terminalbuttonprevactivity>
    {
        private int _terminalbuttonid;
        private short _ordernr;
        private int _activityid;
        private activity _activity;
        private terminal_buttons _terminal_buttons;

        public int terminalbuttonid
        {
            get
            {
                return _terminalbuttonid;
            }
            set
            {
                SetProperty(ref _terminalbuttonid, value, "terminalbuttonid");
            }
        }
        public short ordernr
        {
            get
            {
                return _ordernr;
            }
            set
            {
                SetProperty(ref _ordernr, value, "ordernr");
            }
        }
        public int activityid
        {
            get
            {
                return _activityid;
            }
            set
            {
                SetProperty(ref _activityid, value, "activityid");
            }
        }

        public virtual activity activity
        {
            get
            {
                return _activity;
            }
            set
            {
                SetProperty(ref _activity, value, "activity");
            }
        }
        public virtual terminal_buttons terminal_buttons
        {
            get
            {
                return _terminal_buttons;
            }
            set
            {
                SetProperty(ref _terminal_buttons, value, "terminal_buttons");
            }
        }

        public bool KeyEquals(terminalbuttonprevactivity other)
        {
            // Matches on button and position; activityid does not take part.
            return (this.terminalbuttonid == other.terminalbuttonid)
                && (this.ordernr == other.ordernr);
        }

        public Expression<Func<terminalbuttonprevactivity, bool>> GetKeyComparer()
        {
            return other => (this.terminalbuttonid == other.terminalbuttonid)
                         && (this.ordernr == other.ordernr);
        }
    }

    /// <summary>
    /// Every member is nullable, and the class has no key methods and no navigation objects, so it
    /// only carries values.
    /// </summary>
    public class totalpresence_Result
      : BaseModel
    {
        private Nullable<int> _personid;
        private Nullable<int> _persondutyid;
        private Nullable<System.DateTime> _date;
        /// <summary>
        /// The start and end time fields are stored as given; nothing in this class rounds them,
        /// derives one from another or checks their order.
        /// </summary>
        private Nullable<System.DateTime> _starttime_rounded_xformed;
        private Nullable<System.DateTime> _endtime_rounded;
        private Nullable<System.DateTime> _starttime_xformed;
        private Nullable<System.DateTime> _endtime;
        private Nullable<int> _activityid;
        private Nullable<int> _areaid;
        /// <summary>
        /// hours and days are separate nullable decimals; this class does not derive one from the
        /// other.
        /// </summary>
        private Nullable<decimal> _hours;
        private Nullable<decimal> _days;
        private Nullable<int> _entitykey;
        private string _description;
        /// <summary>
        /// Nullable ids held as plain values; no navigation objects are attached to them here.
        /// </summary>
        private Nullable<int> _authenticationid;
        private Nullable<int> _nextauthenticationid;
        private Nullable<int> _vacationid;
        private Nullable<int> _holidayid;

        public Nullable<int> personid
        {
            get
            {
                return _personid;
            }
            set
            {
                SetProperty(ref _personid, value, "personid");
            }
        }
        public Nullable<int> persondutyid
        {
            get
            {
                return _persondutyid;
            }
            set
            {
                SetProperty(ref _persondutyid, value, "persondutyid");
            }
        }
        public Nullable<System.DateTime> date
        {
            get
            {
                return _date;
            }
            set
            {
                SetProperty(ref _date, value, "date");
            }
        }
        public Nullable<System.DateTime> starttime_rounded_xformed
        {
            get
            {
                return _starttime_rounded_xformed;
            }
            set
            {
                SetProperty(ref _starttime_rounded_xformed, value, "starttime_rounded_xformed");
            }
        }
        public Nullable<System.DateTime> endtime_rounded
        {
            get
            {
                return _endtime_rounded;
            }
            set
            {
                SetProperty(ref _endtime_rounded, value, "endtime_rounded");
            }
        }
        public Nullable<System.DateTime> starttime_xformed
        {
            get
            {
                return _starttime_xformed;
            }
            set
            {
                SetProperty(ref _starttime_xformed, value, "starttime_xformed");
            }
        }
        public Nullable<System.DateTime> endtime
        {
            get
            {
                return _endtime;
            }
            set
            {
                SetProperty(ref _endtime, value, "endtime");
            }
        }
        public Nullable<int> activityid
        {
            get
            {
                return _activityid;
            }
            set
            {
                SetProperty(ref _activityid, value, "activityid");
            }
        }
        public Nullable<int> areaid
        {
            get
            {
                return _areaid;
            }
            set
            {
                SetProperty(ref _areaid, value, "areaid");
            }
        }
        public Nullable<decimal> hours
        {
            get
            {
                return _hours;
            }
            set
            {
                SetProperty(ref _hours, value, "hours");
            }
        }
        public Nullable<decimal> days
        {
            get
            {
                return _days;
            }
            set
            {
                SetProperty(ref _days, value, "days");
            }
        }
        public Nullable<int> entitykey
        {
            get
            {
                return _entitykey;
            }
            set
            {
                SetProperty(ref _entitykey, value, "entitykey");
            }
        }
        public string description
        {
            get
            {
                return _description;
            }
            set
            {
                SetProperty(ref _description, value, "description");
            }
        }
        public Nullable<int> authenticationid
        {
            get
            {
                return _authenticationid;
            }
            set
            {
                SetProperty(ref _authenticationid, value, "authenticationid");
            }
        }
        public Nullable<int> nextauthenticationid
        {
            get
            {
                return _nextauthenticationid;
            }
            set
            {
                SetProperty(ref _nextauthenticationid, value, "nextauthenticationid");
            }
        }
        public Nullable<int> vacationid
        {
            get
            {
                return _vacationid;
            }
            set
            {
                SetProperty(ref _vacationid, value, "vacationid");
            }
        }
        public Nullable<int> holidayid
        {
            get
            {
                return _holidayid;
            }
            set
            {
                SetProperty(ref _holidayid, value, "holidayid");
            }
        }
    }

    /// <summary>
    /// Keyed on the 64-bit id. ip is held as a byte array, and port is a plain int on which this
    /// class places no range.
    /// </summary>
    public class udpdata_received
      : BaseModel
      , IKeyEquatable<udpdata_received>
      , IComparableByKey<udpdata_received>
    {
        private long _id;
        private System.DateTime _dt;
        /// <summary>
        /// Byte-array getters return the stored arrays themselves, so element edits made through
        /// them bypass the setters.
        /// </summary>
        private byte[] _ip;
        private int _port;
        private byte[] _data;

        public long id
        {
            get
            {
                return _id;
            }
            set
            {
                SetProperty(ref _id, value, "id");
            }
        }
        public System.DateTime dt
        {
            get
            {
                return _dt;
            }
            set
            {
                SetProperty(ref _dt, value, "dt");
            }
        }
        public byte[] ip
        {
            get
            {
                return _ip;
            }
            set
            {
                SetProperty(ref _ip, value, "ip");
            }
        }
        public int port
        {
            get
            {
                return _port;
            }
            set
            {
                SetProperty(ref _port, value, "port");
            }
        }
        public byte[] data
        {
            get
            {
                return _data;
            }
            set
            {
                SetProperty(ref _data, value, "data");
            }
        }

        /// <summary>
        /// Compares id only, so records with the same id but different data or timestamps are
        /// key-equal. other must not be null.
        /// </summary>
        public bool KeyEquals(udpdata_received other)
        {
            return (this.id == other.id);
        }

        public Expression<Func<udpdata_received, bool>> GetKeyComparer()
        {
            return other => (this.id == other.id);
        }
    }

    /// <summary>
    /// Same fields and key as udpdata_received, but a separate type, so instances of the two cannot
    /// be passed to each other's key methods.
    /// </summary>
    public class udpdata_sent
      : BaseModel
      , IKeyEquatable<udpdata_sent>
      , IComparableByKey<udpdata_sent>
    {
        private long _id;
        private System.DateTime _dt;
        private byte[] _ip;
        private int _port;
        private byte[] _data;

        public long id
        {
            get
            {
                return _id;
            }
            set
            {
                SetProperty(ref _id, value, "id");
            }
        }
        public System.DateTime dt
        {
            get
            {
                return _dt;
            }
            set
            {
                SetProperty(ref _dt, value, "dt");
            }
        }
        public byte[] ip
        {
            get
            {
                return _ip;
            }
            set
            {
                SetProperty(ref _ip, value, "ip");
            }
        }
        public int port
        {
            get
            {
                return _port;
            }
            set
            {
                SetProperty(ref _port, value, "port");
            }
        }
        public byte[] data
        {
            get
            {
                return _data;
            }
            set
            {
                SetProperty(ref _data, value, "data");
            }
        }

        public bool KeyEquals(udpdata_sent other)
        {
            return (this.id == other.id);
        }

        /// <summary>
        /// Captures this, so id is read when the expression is evaluated, not when it is created.
        /// </summary>
        public Expression<Func<udpdata_sent, bool>> GetKeyComparer()
        {
            return other => (this.id == other.id);
        }
    }

    #endregion
}
