/*
 * Defines Entity Framework entity classes that derive from BaseModel, and every column property's
 * setter passes its backing field by ref, the new value and the property's name as a literal
 * string to SetProperty. Navigation properties are virtual and point to related entities or to
 * collections, and the constructors that exist start each collection as an empty
 * ObservableCollection. All classes but relocationruleresult_Result pair KeyEquals, an in-memory
 * comparison of key columns, with GetKeyComparer, which returns the same test as an expression
 * tree that a LINQ provider can turn into a query filter. In each class the two methods test the
 * same fields, so a change to the key must be made in both.
 */
namespace JalnoTro
{
    using System;
    using System.Data.Entity;
    using System.ComponentModel.DataAnnotations.Schema;
    using Lantavex.Entity;
    using System.Collections.Generic;
    using Lantavex.Base;

    #region Classes

    #region personsettingsteam

    /// <summary>
    /// Ties a settings set, through pssetnr, to an optional team. Identity rests on id alone, so
    /// two instances with id 5 are key-equal even when one has teamid 3 and the other has no team.
    /// </summary>
    public class personsettingsteam : BaseModel, IKeyEquatable<personsettingsteam>, IComparableByKey<personsettingsteam>
    {
        #region Primitive Properties
    
        /// <summary>
        /// Single key column; KeyEquals and GetKeyComparer compare nothing else.
        /// </summary>
        public int id
        {
            get { return _id; }
            // The string passed to SetProperty is written out by hand, so renaming this property
            // also means editing the literal to keep the two matching.
            set { SetProperty(ref _id, value, "id"); }
        }
    
        /// <summary>
        /// Holds the key value of the related settings set, while personsettingsset below holds the
        /// loaded object; the two live in separate fields.
        /// </summary>
        public int pssetnr
        {
            get { return _pssetnr; }
            set { SetProperty(ref _pssetnr, value, "pssetnr"); }
        }
    
        /// <summary>
        /// Nullable, so a row may name no team; test HasValue before reading Value, which throws
        /// InvalidOperationException when empty.
        /// </summary>
        public Nullable<int> teamid
        {
            get { return _teamid; }
            set { SetProperty(ref _teamid, value, "teamid"); }
        }

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Virtual, so Entity Framework proxies can override it to load the related set on first
        /// access when lazy loading is enabled.
        /// </summary>
        public virtual personsettingsset personsettingsset
        {
            get { return _personsettingsset; }
            set { SetProperty(ref _personsettingsset, value, "personsettingsset"); }
        }

        public virtual team team
        {
            get { return _team; }
            set { SetProperty(ref _team, value, "team"); }
        }

        #endregion

        #region UI

        /// <summary>
        /// Backing fields for the properties above; code that assigns them directly skips the
        /// SetProperty call the setters make.
        /// </summary>
        private int _id;
        private int _pssetnr;
        private Nullable<int> _teamid;

        private personsettingsset _personsettingsset;
        private team _team;

        #endregion
        #region IKeyEquatable


        /// <summary>
        /// Compares only id and ignores pssetnr and teamid; a null argument throws
        /// NullReferenceException, because other.id is read without a check.
        /// </summary>
        public bool KeyEquals(personsettingsteam other)
        {
            return ((( this.id==other.id)));
        }
        
        /// <summary>
        /// The lambda closes over this, so this.id is read when the expression is compiled and run
        /// or translated by a provider, not when it is returned; changing id in between changes
        /// which rows match.
        /// </summary>
        public System.Linq.Expressions.Expression<Func<personsettingsteam, bool>> GetKeyComparer()
        {
            return other => ((( this.id==other.id)));
            
        }
        #endregion
    }

    #endregion

    #region personsettingsterminal

    /// <summary>
    /// Links a settings set to an optional terminal, with the same single-column identity as
    /// personsettingsteam: only id decides key equality.
    /// </summary>
    public class personsettingsterminal : BaseModel, IKeyEquatable<personsettingsterminal>, IComparableByKey<personsettingsterminal>
    {
        #region Primitive Properties
    
        public int id
        {
            get { return _id; }
            set { SetProperty(ref _id, value, "id"); }
        }
    
        public int pssetnr
        {
            get { return _pssetnr; }
            set { SetProperty(ref _pssetnr, value, "pssetnr"); }
        }
    
        /// <summary>
        /// Nullable, so a row may point at no terminal; the terminal navigation is a separate field
        /// from this value.
        /// </summary>
        public Nullable<int> terminalid
        {
            get { return _terminalid; }
            set { SetProperty(ref _terminalid, value, "terminalid"); }
        }

        #endregion

        #region Navigation Properties
    
        public virtual personsettingsset personsettingsset
        {
            get { return _personsettingsset; }
            set { SetProperty(ref _personsettingsset, value, "personsettingsset"); }
        }

        public virtual terminal terminal
        {
            get { return _terminal; }
            set { SetProperty(ref _terminal, value, "terminal"); }
        }

        #endregion

        #region UI

        private int _id;
        private int _pssetnr;
        private Nullable<int> _terminalid;

        private personsettingsset _personsettingsset;
        private terminal _terminal;

        #endregion
        #region IKeyEquatable


        /// <summary>
        /// Equal when the ids match, whatever pssetnr and terminalid hold; passing null throws
        /// NullReferenceException.
        /// </summary>
        public bool KeyEquals(personsettingsterminal other)
        {
            return ((( this.id==other.id)));
        }
        
        /// <summary>
        /// Same test as KeyEquals in expression form; this is captured, so the current id is used
        /// each time the expression is evaluated.
        /// </summary>
        public System.Linq.Expressions.Expression<Func<personsettingsterminal, bool>> GetKeyComparer()
        {
            return other => ((( this.id==other.id)));
            
        }
        #endregion
    }

    #endregion

    #region personsettingszone

    /// <summary>
    /// Links a settings set to an optional zone, again keyed by id alone.
    /// </summary>
    public class personsettingszone : BaseModel, IKeyEquatable<personsettingszone>, IComparableByKey<personsettingszone>
    {
        #region Primitive Properties
    
        public int id
        {
            get { return _id; }
            set { SetProperty(ref _id, value, "id"); }
        }
    
        public int pssetnr
        {
            get { return _pssetnr; }
            set { SetProperty(ref _pssetnr, value, "pssetnr"); }
        }
    
        /// <summary>
        /// Nullable zone key; a null value means no zone, and code must check HasValue before using
        /// it.
        /// </summary>
        public Nullable<int> zoneid
        {
            get { return _zoneid; }
            set { SetProperty(ref _zoneid, value, "zoneid"); }
        }

        #endregion

        #region Navigation Properties
    
        public virtual personsettingsset personsettingsset
        {
            get { return _personsettingsset; }
            set { SetProperty(ref _personsettingsset, value, "personsettingsset"); }
        }

        public virtual zone zone
        {
            get { return _zone; }
            set { SetProperty(ref _zone, value, "zone"); }
        }

        #endregion

        #region UI

        private int _id;
        private int _pssetnr;
        private Nullable<int> _zoneid;

        private personsettingsset _personsettingsset;
        private zone _zone;

        #endregion
        #region IKeyEquatable


        /// <summary>
        /// Only id takes part; two rows with the same id and different zoneid are still key-equal.
        /// </summary>
        public bool KeyEquals(personsettingszone other)
        {
            return ((( this.id==other.id)));
        }
        
        /// <summary>
        /// Expression form of KeyEquals, built to filter a query on id; keep the two in step.
        /// </summary>
        public System.Linq.Expressions.Expression<Func<personsettingszone, bool>> GetKeyComparer()
        {
            return other => ((( this.id==other.id)));
            
        }
        #endregion
    }

    #endregion

    #region personstdactivity

    /// <summary>
    /// Assigns an activity to a person within an activity category. The key is personid plus
    /// actcatid, and activityid is left out, so (7, 2, 100) and (7, 2, 200) are key-equal: key
    /// comparison allows one activity per person and category.
    /// </summary>
    public class personstdactivity : BaseModel, IKeyEquatable<personstdactivity>, IComparableByKey<personstdactivity>
    {
        #region Primitive Properties
    
        public int personid
        {
            get { return _personid; }
            set { SetProperty(ref _personid, value, "personid"); }
        }
    
        /// <summary>
        /// A short, so it holds values from -32768 to 32767; an int assigned here needs an explicit
        /// cast.
        /// </summary>
        public short actcatid
        {
            get { return _actcatid; }
            set { SetProperty(ref _actcatid, value, "actcatid"); }
        }
    
        /// <summary>
        /// Not part of the key; replacing the activity keeps the row's identity.
        /// </summary>
        public int activityid
        {
            get { return _activityid; }
            set { SetProperty(ref _activityid, value, "activityid"); }
        }

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// The person, activity and category navigations each match one of the three id columns
        /// above.
        /// </summary>
        public virtual person person
        {
            get { return _person; }
            set { SetProperty(ref _person, value, "person"); }
        }

        public virtual activity activity
        {
            get { return _activity; }
            set { SetProperty(ref _activity, value, "activity"); }
        }

        public virtual activitycategory activitycategory
        {
            get { return _activitycategory; }
            set { SetProperty(ref _activitycategory, value, "activitycategory"); }
        }

        #endregion

        #region UI

        private int _personid;
        private short _actcatid;
        private int _activityid;

        private person _person;
        private activity _activity;
        private activitycategory _activitycategory;

        #endregion
        #region IKeyEquatable


        public bool KeyEquals(personstdactivity other)
        {
            // Both key parts must match, and && stops at the first mismatch, so actcatid is
            // compared only when personid already agrees.
            return ((( this.personid==other.personid) && ( this.actcatid==other.actcatid)));
        }
        
        public System.Linq.Expressions.Expression<Func<personstdactivity, bool>> GetKeyComparer()
        {
            // Mirrors KeyEquals over personid and actcatid; activityid stays outside the filter.
            return other => ((( this.personid==other.personid) && ( this.actcatid==other.actcatid)));
            
        }
        #endregion
    }

    #endregion

    #region personswdevice

    /// <summary>
    /// Links a person to an authentication device with an optional target area. The key is personid
    /// plus authentdeviceid, and only the device has a navigation property, so the person is known
    /// here only by its id.
    /// </summary>
    public class personswdevice : BaseModel, IKeyEquatable<personswdevice>, IComparableByKey<personswdevice>
    {
        #region Primitive Properties
    
        public int personid
        {
            get { return _personid; }
            set { SetProperty(ref _personid, value, "personid"); }
        }
    
        public int authentdeviceid
        {
            get { return _authentdeviceid; }
            set { SetProperty(ref _authentdeviceid, value, "authentdeviceid"); }
        }
    
        /// <summary>
        /// Nullable and outside the key; two rows differing only in toareaid are key-equal.
        /// </summary>
        public Nullable<int> toareaid
        {
            get { return _toareaid; }
            set { SetProperty(ref _toareaid, value, "toareaid"); }
        }

        #endregion

        #region Navigation Properties
    
        public virtual authentdevice authentdevice
        {
            get { return _authentdevice; }
            set { SetProperty(ref _authentdevice, value, "authentdevice"); }
        }

        #endregion

        #region UI

        private int _personid;
        private int _authentdeviceid;
        private Nullable<int> _toareaid;

        private authentdevice _authentdevice;

        #endregion
        #region IKeyEquatable


        public bool KeyEquals(personswdevice other)
        {
            // Example: (personid 4, device 11, area 2) and (4, 11, null) give true, because
            // toareaid is not compared.
            return ((( this.personid==other.personid) && ( this.authentdeviceid==other.authentdeviceid)));
        }
        
        public System.Linq.Expressions.Expression<Func<personswdevice, bool>> GetKeyComparer()
        {
            // Expression version of the two-column key test, read from this when the query runs.
            return other => ((( this.personid==other.personid) && ( this.authentdeviceid==other.authentdeviceid)));
            
        }
        #endregion
    }

    #endregion

    #region person_allactivities

    /// <summary>
    /// Pairs a person with an activity and an optional role; personid plus activityid form the key.
    /// </summary>
    public class person_allactivities : BaseModel, IKeyEquatable<person_allactivities>, IComparableByKey<person_allactivities>
    {
        #region Primitive Properties
    
        public int personid
        {
            get { return _personid; }
            set { SetProperty(ref _personid, value, "personid"); }
        }
    
        public int activityid
        {
            get { return _activityid; }
            set { SetProperty(ref _activityid, value, "activityid"); }
        }
    
        /// <summary>
        /// Nullable and outside the key, so a person holds one entry per activity in key terms
        /// whatever the role.
        /// </summary>
        public Nullable<int> roleid
        {
            get { return _roleid; }
            set { SetProperty(ref _roleid, value, "roleid"); }
        }

        #endregion

        #region Navigation Properties
    
        public virtual person person
        {
            get { return _person; }
            set { SetProperty(ref _person, value, "person"); }
        }

        public virtual activity activity
        {
            get { return _activity; }
            set { SetProperty(ref _activity, value, "activity"); }
        }

        #endregion

        #region UI

        private int _personid;
        private int _activityid;
        private Nullable<int> _roleid;

        private person _person;
        private activity _activity;

        #endregion
        #region IKeyEquatable


        public bool KeyEquals(person_allactivities other)
        {
            // A null argument throws NullReferenceException; otherwise both ids must match.
            return ((( this.personid==other.personid) && ( this.activityid==other.activityid)));
        }
        
        public System.Linq.Expressions.Expression<Func<person_allactivities, bool>> GetKeyComparer()
        {
            // Same two-column test as an expression tree for query filtering.
            return other => ((( this.personid==other.personid) && ( this.activityid==other.activityid)));
            
        }
        #endregion
    }

    #endregion

    #region person_allroles

    /// <summary>
    /// Wide row of a person's role within a team, with flags for software access, door opening and
    /// vacation handling. Its key covers nine fields: personid, teamid, roleid, the three swaccess
    /// flags, caneditownpresence, swdooropening and keepvacationmode. The remaining columns, such
    /// as everybody, accesscontroltype and persongroupid, do not affect key equality.
    /// </summary>
    public class person_allroles : BaseModel, IKeyEquatable<person_allroles>, IComparableByKey<person_allroles>
    {
        #region Primitive Properties
    
        public int personid
        {
            get { return _personid; }
            set { SetProperty(ref _personid, value, "personid"); }
        }
    
        /// <summary>
        /// Non-nullable here, unlike teamid in personsettingsteam, and part of the key.
        /// </summary>
        public int teamid
        {
            get { return _teamid; }
            set { SetProperty(ref _teamid, value, "teamid"); }
        }
    
        public int roleid
        {
            get { return _roleid; }
            set { SetProperty(ref _roleid, value, "roleid"); }
        }
    
        /// <summary>
        /// Not in the key; two rows that differ only in everybody are key-equal.
        /// </summary>
        public bool everybody
        {
            get { return _everybody; }
            set { SetProperty(ref _everybody, value, "everybody"); }
        }
    
        /// <summary>
        /// personrole, teamrole and persongrouprole are nullable flags outside the key, so null,
        /// false and true all compare the same for key purposes.
        /// </summary>
        public Nullable<bool> personrole
        {
            get { return _personrole; }
            set { SetProperty(ref _personrole, value, "personrole"); }
        }
    
        public Nullable<bool> teamrole
        {
            get { return _teamrole; }
            set { SetProperty(ref _teamrole, value, "teamrole"); }
        }
    
        /// <summary>
        /// Enum-typed column of type AccessControlLevel, outside the key.
        /// </summary>
        public AccessControlLevel accesscontroltype
        {
            get { return _accesscontroltype; }
            set { SetProperty(ref _accesscontroltype, value, "accesscontroltype"); }
        }
    
        /// <summary>
        /// Optional person group reference, with persongroup as its navigation; not part of the
        /// key.
        /// </summary>
        public Nullable<int> persongroupid
        {
            get { return _persongroupid; }
            set { SetProperty(ref _persongroupid, value, "persongroupid"); }
        }
    
        public Nullable<bool> persongrouprole
        {
            get { return _persongrouprole; }
            set { SetProperty(ref _persongrouprole, value, "persongrouprole"); }
        }
    
        /// <summary>
        /// The three swaccess flags belong to the key, so flipping one of them gives the row a
        /// different identity in KeyEquals.
        /// </summary>
        public bool swaccess_mobile
        {
            get { return _swaccess_mobile; }
            set { SetProperty(ref _swaccess_mobile, value, "swaccess_mobile"); }
        }
    
        public bool swaccess_desktop
        {
            get { return _swaccess_desktop; }
            set { SetProperty(ref _swaccess_desktop, value, "swaccess_desktop"); }
        }
    
        public bool swaccess_www
        {
            get { return _swaccess_www; }
            set { SetProperty(ref _swaccess_www, value, "swaccess_www"); }
        }
    
        public bool caneditownpresence
        {
            get { return _caneditownpresence; }
            set { SetProperty(ref _caneditownpresence, value, "caneditownpresence"); }
        }
    
        public bool swdooropening
        {
            get { return _swdooropening; }
            set { SetProperty(ref _swdooropening, value, "swdooropening"); }
        }
    
        /// <summary>
        /// A short that is part of the key, next to two nullable dates that are not.
        /// </summary>
        public short keepvacationmode
        {
            get { return _keepvacationmode; }
            set { SetProperty(ref _keepvacationmode, value, "keepvacationmode"); }
        }
    
        /// <summary>
        /// keepvacationsfrom and keepvacationsto are nullable DateTime values left out of the key,
        /// so they can change without altering the row's identity.
        /// </summary>
        public Nullable<DateTime> keepvacationsfrom
        {
            get { return _keepvacationsfrom; }
            set { SetProperty(ref _keepvacationsfrom, value, "keepvacationsfrom"); }
        }
    
        public Nullable<DateTime> keepvacationsto
        {
            get { return _keepvacationsto; }
            set { SetProperty(ref _keepvacationsto, value, "keepvacationsto"); }
        }

        #endregion

        #region Navigation Properties
    
        public virtual person person
        {
            get { return _person; }
            set { SetProperty(ref _person, value, "person"); }
        }

        public virtual role role
        {
            get { return _role; }
            set { SetProperty(ref _role, value, "role"); }
        }

        public virtual persongroup persongroup
        {
            get { return _persongroup; }
            set { SetProperty(ref _persongroup, value, "persongroup"); }
        }

        public virtual team team
        {
            get { return _team; }
            set { SetProperty(ref _team, value, "team"); }
        }

        #endregion

        #region UI

        /// <summary>
        /// Backing fields in the same order as the properties; the navigation fields follow
        /// separately.
        /// </summary>
        private int _personid;
        private int _teamid;
        private int _roleid;
        private bool _everybody;
        private Nullable<bool> _personrole;
        private Nullable<bool> _teamrole;
        private AccessControlLevel _accesscontroltype;
        private Nullable<int> _persongroupid;
        private Nullable<bool> _persongrouprole;
        private bool _swaccess_mobile;
        private bool _swaccess_desktop;
        private bool _swaccess_www;
        private bool _caneditownpresence;
        private bool _swdooropening;
        private short _keepvacationmode;
        private Nullable<DateTime> _keepvacationsfrom;
        private Nullable<DateTime> _keepvacationsto;

        private person _person;
        private role _role;
        private persongroup _persongroup;
        private team _team;

        #endregion
        #region IKeyEquatable


        /// <summary>
        /// Nine comparisons joined by &amp;&amp;, evaluated left to right and stopping at the first
        /// mismatch. Example: two rows with personid 1, teamid 2, roleid 3 and equal flags,
        /// differing only in swaccess_www, give false; differing only in persongroupid, they give
        /// true.
        /// </summary>
        public bool KeyEquals(person_allroles other)
        {
            return ((( this.personid==other.personid) && ( this.teamid==other.teamid) && ( this.roleid==other.roleid) && ( this.swaccess_mobile==other.swaccess_mobile) && ( this.swaccess_desktop==other.swaccess_desktop) && ( this.swaccess_www==other.swaccess_www) && ( this.caneditownpresence==other.caneditownpresence) && ( this.swdooropening==other.swdooropening) && ( this.keepvacationmode==other.keepvacationmode)));
        }
        
        /// <summary>
        /// Must list the same nine fields as KeyEquals; a field added to one and not the other lets
        /// an in-memory check and a query disagree about which rows match.
        /// </summary>
        public System.Linq.Expressions.Expression<Func<person_allroles, bool>> GetKeyComparer()
        {
            return other => ((( this.personid==other.personid) && ( this.teamid==other.teamid) && ( this.roleid==other.roleid) && ( this.swaccess_mobile==other.swaccess_mobile) && ( this.swaccess_desktop==other.swaccess_desktop) && ( this.swaccess_www==other.swaccess_www) && ( this.caneditownpresence==other.caneditownpresence) && ( this.swdooropening==other.swdooropening) && ( this.keepvacationmode==other.keepvacationmode)));
            
        }
        #endregion
    }

    #endregion

    #region person_module_accesses

    /// <summary>
    /// Records a person's access to a named module, with no navigation properties; the key is
    /// personid plus the module name string.
    /// </summary>
    public class person_module_accesses : BaseModel, IKeyEquatable<person_module_accesses>, IComparableByKey<person_module_accesses>
    {
        #region Primitive Properties
    
        public int personid
        {
            get { return _personid; }
            set { SetProperty(ref _personid, value, "personid"); }
        }
    
        /// <summary>
        /// String key part; null is a possible value, and two nulls compare equal with ==.
        /// </summary>
        public string modulename
        {
            get { return _modulename; }
            set { SetProperty(ref _modulename, value, "modulename"); }
        }

        #endregion

        #region UI

        private int _personid;
        private string _modulename;

        #endregion
        #region IKeyEquatable


        public bool KeyEquals(person_module_accesses other)
        {
            // String == in C# is ordinal and case-sensitive, so "Reports" and "reports" are not
            // key-equal in memory.
            return ((( this.personid==other.personid) && ( this.modulename==other.modulename)));
        }
        
        public System.Linq.Expressions.Expression<Func<person_module_accesses, bool>> GetKeyComparer()
        {
            // Once a provider translates this expression, the database performs the string
            // comparison, and its case rules may differ from the in-memory KeyEquals.
            return other => ((( this.personid==other.personid) && ( this.modulename==other.modulename)));
            
        }
        #endregion
    }

    #endregion

    #region presenceauthorization

    /// <summary>
    /// Authorization record keyed by presauthid, carrying when it was authorized, an optional
    /// authorizer id, the person, and collections of vacations and work time changes.
    /// </summary>
    public class presenceauthorization : BaseModel, IKeyEquatable<presenceauthorization>, IComparableByKey<presenceauthorization>
    {
        #region Constructor

        /// <summary>
        /// Creates both collections so a new instance can take Add calls at once; the setters can
        /// still swap them for any ICollection, null included.
        /// </summary>
        public presenceauthorization()
        {
            this.vacations = new System.Collections.ObjectModel.ObservableCollection<vacation>();
            this.worktimechanges = new System.Collections.ObjectModel.ObservableCollection<worktimechange>();
        }

        #endregion
        #region Primitive Properties
    
        public int presauthid
        {
            get { return _presauthid; }
            set { SetProperty(ref _presauthid, value, "presauthid"); }
        }
    
        /// <summary>
        /// Non-nullable DateTime, so an instance that never sets it holds DateTime.MinValue.
        /// </summary>
        public System.DateTime authorizedat
        {
            get { return _authorizedat; }
            set { SetProperty(ref _authorizedat, value, "authorizedat"); }
        }
    
        /// <summary>
        /// Nullable int; null means no authorizer id is recorded.
        /// </summary>
        public Nullable<int> authorizedby
        {
            get { return _authorizedby; }
            set { SetProperty(ref _authorizedby, value, "authorizedby"); }
        }

        #endregion

        #region Navigation Properties
    
        public virtual person person
        {
            get { return _person; }
            set { SetProperty(ref _person, value, "person"); }
        }

        /// <summary>
        /// Typed as ICollection, so only the constructor's instances are known to be
        /// ObservableCollection; virtual for proxy-based loading.
        /// </summary>
        public virtual ICollection<vacation> vacations
        {
            get { return _vacations; }
            set { SetProperty(ref _vacations, value, "vacations"); }
        }

        public virtual ICollection<worktimechange> worktimechanges
        {
            get { return _worktimechanges; }
            set { SetProperty(ref _worktimechanges, value, "worktimechanges"); }
        }

        #endregion

        #region UI

        private int _presauthid;
        private System.DateTime _authorizedat;
        private Nullable<int> _authorizedby;

        private person _person;
        private ICollection<vacation> _vacations;
        private ICollection<worktimechange> _worktimechanges;

        #endregion
        #region IKeyEquatable


        public bool KeyEquals(presenceauthorization other)
        {
            // Key is presauthid alone; the collections and timestamps play no part.
            return ((( this.presauthid==other.presauthid)));
        }
        
        public System.Linq.Expressions.Expression<Func<presenceauthorization, bool>> GetKeyComparer()
        {
            // Filters on presauthid taken from this when the expression is evaluated.
            return other => ((( this.presauthid==other.presauthid)));
            
        }
        #endregion
    }

    #endregion

    #region relatedperson

    /// <summary>
    /// Relation between two persons, keyed by master id, relation type and related id, so the same
    /// pair with two different RelationType values are two key-distinct rows.
    /// </summary>
    public class relatedperson : BaseModel, IKeyEquatable<relatedperson>, IComparableByKey<relatedperson>
    {
        #region Primitive Properties
    
        public int masterpersonid
        {
            get { return _masterpersonid; }
            set { SetProperty(ref _masterpersonid, value, "masterpersonid"); }
        }
    
        /// <summary>
        /// Enum part of the key; the enum's == compares underlying values.
        /// </summary>
        public RelationType relationtype
        {
            get { return _relationtype; }
            set { SetProperty(ref _relationtype, value, "relationtype"); }
        }
    
        public int relatedpersonid
        {
            get { return _relatedpersonid; }
            set { SetProperty(ref _relatedpersonid, value, "relatedpersonid"); }
        }

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// masterperson and relatedperson1 are both of type person, one for each id column.
        /// </summary>
        public virtual person masterperson
        {
            get { return _masterperson; }
            set { SetProperty(ref _masterperson, value, "masterperson"); }
        }

        /// <summary>
        /// Cannot be named relatedperson, because C# forbids a member named like its enclosing
        /// type.
        /// </summary>
        public virtual person relatedperson1
        {
            get { return _relatedperson1; }
            set { SetProperty(ref _relatedperson1, value, "relatedperson1"); }
        }

        #endregion

        #region UI

        private int _masterpersonid;
        private RelationType _relationtype;
        private int _relatedpersonid;

        private person _masterperson;
        private person _relatedperson1;

        #endregion
        #region IKeyEquatable


        public bool KeyEquals(relatedperson other)
        {
            // All three parts must match; swapping master and related ids gives a different key,
            // so (3, X, 9) and (9, X, 3) are not equal.
            return ((( this.masterpersonid==other.masterpersonid) && ( this.relationtype==other.relationtype) && ( this.relatedpersonid==other.relatedpersonid)));
        }
        
        public System.Linq.Expressions.Expression<Func<relatedperson, bool>> GetKeyComparer()
        {
            // Three-column expression kept in step with KeyEquals, with this captured for its
            // current values.
            return other => ((( this.masterpersonid==other.masterpersonid) && ( this.relationtype==other.relationtype) && ( this.relatedpersonid==other.relatedpersonid)));
            
        }
        #endregion
    }

    #endregion

    #region relocationruleresult_Result

    /// <summary>
    /// Plain row of ids with no key methods and no navigation properties, so it cannot be passed
    /// where IKeyEquatable or IComparableByKey is required.
    /// </summary>
    public class relocationruleresult_Result : BaseModel
    {
        #region Primitive Properties
    
        public int personid
        {
            get { return _personid; }
            set { SetProperty(ref _personid, value, "personid"); }
        }
    
        /// <summary>
        /// The three nullable ids may each be absent; personid and relocationruleid always hold a
        /// value.
        /// </summary>
        public Nullable<int> persondutyid
        {
            get { return _persondutyid; }
            set { SetProperty(ref _persondutyid, value, "persondutyid"); }
        }
    
        /// <summary>
        /// A short, unlike the int ids beside it.
        /// </summary>
        public short relocationruleid
        {
            get { return _relocationruleid; }
            set { SetProperty(ref _relocationruleid, value, "relocationruleid"); }
        }
    
        public Nullable<int> efftargetareaid
        {
            get { return _efftargetareaid; }
            set { SetProperty(ref _efftargetareaid, value, "efftargetareaid"); }
        }
    
        public Nullable<int> efftargetactivityid
        {
            get { return _efftargetactivityid; }
            set { SetProperty(ref _efftargetactivityid, value, "efftargetactivityid"); }
        }

        #endregion

        #region UI

        private int _personid;
        private Nullable<int> _persondutyid;
        private short _relocationruleid;
        private Nullable<int> _efftargetareaid;
        private Nullable<int> _efftargetactivityid;

        #endregion
    }

    #endregion

    #region rolearea

    /// <summary>
    /// Grants a role access to an area, with an access type and optional week or advanced schedule.
    /// The key is roleid plus areaid; the constructor starts the roles collection empty.
    /// </summary>
    public class rolearea : BaseModel, IKeyEquatable<rolearea>, IComparableByKey<rolearea>
    {
        #region Constructor

        /// <summary>
        /// Only roles needs creating; the single-object navigations stay null until set or loaded.
        /// </summary>
        public rolearea()
        {
            this.roles = new System.Collections.ObjectModel.ObservableCollection<role>();
        }

        #endregion
        #region Primitive Properties
    
        public int roleid
        {
            get { return _roleid; }
            set { SetProperty(ref _roleid, value, "roleid"); }
        }
    
        public int areaid
        {
            get { return _areaid; }
            set { SetProperty(ref _areaid, value, "areaid"); }
        }
    
        /// <summary>
        /// Enum column outside the key; changing the access type keeps the row's identity.
        /// </summary>
        public AreaAccessType accesstype
        {
            get { return _accesstype; }
            set { SetProperty(ref _accesstype, value, "accesstype"); }
        }
    
        /// <summary>
        /// weekscheduleid, advancedscheduleid and advancedschedulerefdate are all nullable and
        /// outside the key.
        /// </summary>
        public Nullable<int> weekscheduleid
        {
            get { return _weekscheduleid; }
            set { SetProperty(ref _weekscheduleid, value, "weekscheduleid"); }
        }
    
        public Nullable<int> advancedscheduleid
        {
            get { return _advancedscheduleid; }
            set { SetProperty(ref _advancedscheduleid, value, "advancedscheduleid"); }
        }
    
        public Nullable<System.DateTime> advancedschedulerefdate
        {
            get { return _advancedschedulerefdate; }
            set { SetProperty(ref _advancedschedulerefdate, value, "advancedschedulerefdate"); }
        }

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Single role matching roleid; roles below is a separate collection of the same type.
        /// </summary>
        public virtual role role
        {
            get { return _role; }
            set { SetProperty(ref _role, value, "role"); }
        }

        /// <summary>
        /// Collection of role distinct from the role navigation above; new instances start with an
        /// empty ObservableCollection.
        /// </summary>
        public virtual ICollection<role> roles
        {
            get { return _roles; }
            set { SetProperty(ref _roles, value, "roles"); }
        }

        public virtual area area
        {
            get { return _area; }
            set { SetProperty(ref _area, value, "area"); }
        }

        public virtual weekschedule weekschedule
        {
            get { return _weekschedule; }
            set { SetProperty(ref _weekschedule, value, "weekschedule"); }
        }

        public virtual advancedschedule advancedschedule
        {
            get { return _advancedschedule; }
            set { SetProperty(ref _advancedschedule, value, "advancedschedule"); }
        }

        #endregion

        #region UI

        private int _roleid;
        private int _areaid;
        private AreaAccessType _accesstype;
        private Nullable<int> _weekscheduleid;
        private Nullable<int> _advancedscheduleid;
        private Nullable<System.DateTime> _advancedschedulerefdate;

        private role _role;
        private ICollection<role> _roles;
        private area _area;
        private weekschedule _weekschedule;
        private advancedschedule _advancedschedule;

        #endregion
        #region IKeyEquatable


        public bool KeyEquals(rolearea other)
        {
            // Example: (role 2, area 8, any access type) and (2, 8, another) are key-equal.
            return ((( this.roleid==other.roleid) && ( this.areaid==other.areaid)));
        }
        
        public System.Linq.Expressions.Expression<Func<rolearea, bool>> GetKeyComparer()
        {
            // Two-column expression matching KeyEquals for query use.
            return other => ((( this.roleid==other.roleid) && ( this.areaid==other.areaid)));
            
        }
        #endregion
    }

    #endregion

    #region rolecontrolaccess

    /// <summary>
    /// Access setting for one control inside a module for a role. The key is roleid, modulename and
    /// controlname, and its first two parts carry the same names as the key fields of
    /// rolemoduleaccess, the type of its navigation property.
    /// </summary>
    public class rolecontrolaccess : BaseModel, IKeyEquatable<rolecontrolaccess>, IComparableByKey<rolecontrolaccess>
    {
        #region Primitive Properties
    
        public int roleid
        {
            get { return _roleid; }
            set { SetProperty(ref _roleid, value, "roleid"); }
        }
    
        public string modulename
        {
            get { return _modulename; }
            set { SetProperty(ref _modulename, value, "modulename"); }
        }
    
        /// <summary>
        /// Second string in the key; like modulename it compares ordinally in memory, and null
        /// equals null.
        /// </summary>
        public string controlname
        {
            get { return _controlname; }
            set { SetProperty(ref _controlname, value, "controlname"); }
        }
    
        /// <summary>
        /// Enum outside the key, so changing a control's access type keeps its identity.
        /// </summary>
        public ControlAccessType accesstype
        {
            get { return _accesstype; }
            set { SetProperty(ref _accesstype, value, "accesstype"); }
        }

        #endregion

        #region Navigation Properties
    
        public virtual rolemoduleaccess rolemoduleaccess
        {
            get { return _rolemoduleaccess; }
            set { SetProperty(ref _rolemoduleaccess, value, "rolemoduleaccess"); }
        }

        #endregion

        #region UI

        private int _roleid;
        private string _modulename;
        private string _controlname;
        private ControlAccessType _accesstype;

        private rolemoduleaccess _rolemoduleaccess;

        #endregion
        #region IKeyEquatable


        public bool KeyEquals(rolecontrolaccess other)
        {
            // Three-part comparison; a difference in controlname alone gives false.
            return ((( this.roleid==other.roleid) && ( this.modulename==other.modulename) && ( this.controlname==other.controlname)));
        }
        
        public System.Linq.Expressions.Expression<Func<rolecontrolaccess, bool>> GetKeyComparer()
        {
            // String parts are compared by the database once translated, which may treat case
            // differently from KeyEquals.
            return other => ((( this.roleid==other.roleid) && ( this.modulename==other.modulename) && ( this.controlname==other.controlname)));
            
        }
        #endregion
    }

    #endregion

    #region rolecontroller

    /// <summary>
    /// Links a role to a controller with a door-opening flag; roleid plus controllerid form the
    /// key.
    /// </summary>
    public class rolecontroller : BaseModel, IKeyEquatable<rolecontroller>, IComparableByKey<rolecontroller>
    {
        #region Primitive Properties
    
        public int roleid
        {
            get { return _roleid; }
            set { SetProperty(ref _roleid, value, "roleid"); }
        }
    
        public int controllerid
        {
            get { return _controllerid; }
            set { SetProperty(ref _controllerid, value, "controllerid"); }
        }
    
        /// <summary>
        /// Not in the key; toggling it leaves the row key-equal to its earlier state.
        /// </summary>
        public bool canOpenDoor
        {
            get { return _canOpenDoor; }
            set { SetProperty(ref _canOpenDoor, value, "canOpenDoor"); }
        }

        #endregion

        #region Navigation Properties
    
        public virtual controller controller
        {
            get { return _controller; }
            set { SetProperty(ref _controller, value, "controller"); }
        }

        public virtual role role
        {
            get { return _role; }
            set { SetProperty(ref _role, value, "role"); }
        }

        #endregion

        #region UI

        private int _roleid;
        private int _controllerid;
        private bool _canOpenDoor;

        private controller _controller;
        private role _role;

        #endregion
        #region IKeyEquatable


        public bool KeyEquals(rolecontroller other)
        {
            // Both ids must match; canOpenDoor is ignored.
            return ((( this.roleid==other.roleid) && ( this.controllerid==other.controllerid)));
        }
        
        public System.Linq.Expressions.Expression<Func<rolecontroller, bool>> GetKeyComparer()
        {
            // Expression form of the roleid and controllerid test.
            return other => ((( this.roleid==other.roleid) && ( this.controllerid==other.controllerid)));
            
        }
        #endregion
    }

    #endregion

    #region roledevice

    /// <summary>
    /// Grants a role access to an authentication device, with an access type and optional
    /// schedules; roleid plus authentdeviceid form the key.
    /// </summary>
    public class roledevice : BaseModel, IKeyEquatable<roledevice>, IComparableByKey<roledevice>
    {
        #region Primitive Properties
    
        public int roleid
        {
            get { return _roleid; }
            set { SetProperty(ref _roleid, value, "roleid"); }
        }
    
        public int authentdeviceid
        {
            get { return _authentdeviceid; }
            set { SetProperty(ref _authentdeviceid, value, "authentdeviceid"); }
        }
    
        /// <summary>
        /// DeviceAccessType enum outside the key.
        /// </summary>
        public DeviceAccessType accesstype
        {
            get { return _accesstype; }
            set { SetProperty(ref _accesstype, value, "accesstype"); }
        }
    
        /// <summary>
        /// The schedule ids and reference date are nullable and outside the key, with matching
        /// navigations below.
        /// </summary>
        public Nullable<int> weekscheduleid
        {
            get { return _weekscheduleid; }
            set { SetProperty(ref _weekscheduleid, value, "weekscheduleid"); }
        }
    
        public Nullable<int> advancedscheduleid
        {
            get { return _advancedscheduleid; }
            set { SetProperty(ref _advancedscheduleid, value, "advancedscheduleid"); }
        }
    
        public Nullable<System.DateTime> advancedschedulerefdate
        {
            get { return _advancedschedulerefdate; }
            set { SetProperty(ref _advancedschedulerefdate, value, "advancedschedulerefdate"); }
        }

        #endregion

        #region Navigation Properties
    
        public virtual advancedschedule advancedschedule
        {
            get { return _advancedschedule; }
            set { SetProperty(ref _advancedschedule, value, "advancedschedule"); }
        }

        public virtual authentdevice authentdevice
        {
            get { return _authentdevice; }
            set { SetProperty(ref _authentdevice, value, "authentdevice"); }
        }

        public virtual role role
        {
            get { return _role; }
            set { SetProperty(ref _role, value, "role"); }
        }

        public virtual weekschedule weekschedule
        {
            get { return _weekschedule; }
            set { SetProperty(ref _weekschedule, value, "weekschedule"); }
        }

        #endregion

        #region UI

        private int _roleid;
        private int _authentdeviceid;
        private DeviceAccessType _accesstype;
        private Nullable<int> _weekscheduleid;
        private Nullable<int> _advancedscheduleid;
        private Nullable<System.DateTime> _advancedschedulerefdate;

        private advancedschedule _advancedschedule;
        private authentdevice _authentdevice;
        private role _role;
        private weekschedule _weekschedule;

        #endregion
        #region IKeyEquatable


        public bool KeyEquals(roledevice other)
        {
            // Two rows for the same role and device are key-equal whatever their schedules or
            // access type.
            return ((( this.roleid==other.roleid) && ( this.authentdeviceid==other.authentdeviceid)));
        }
        
        public System.Linq.Expressions.Expression<Func<roledevice, bool>> GetKeyComparer()
        {
            // Mirrors KeyEquals over roleid and authentdeviceid.
            return other => ((( this.roleid==other.roleid) && ( this.authentdeviceid==other.authentdeviceid)));
            
        }
        #endregion
    }

    #endregion

    #region rolemoduleaccess

    /// <summary>
    /// A role's access to a named module, with a level and a sub-item access type; roleid plus
    /// modulename form the key, and the constructor starts the rolecontrolaccesses collection
    /// empty.
    /// </summary>
    public class rolemoduleaccess : BaseModel, IKeyEquatable<rolemoduleaccess>, IComparableByKey<rolemoduleaccess>
    {
        #region Constructor

        /// <summary>
        /// Creating the collection here lets callers add control entries without a null check on a
        /// new instance.
        /// </summary>
        public rolemoduleaccess()
        {
            this.rolecontrolaccesses = new System.Collections.ObjectModel.ObservableCollection<rolecontrolaccess>();
        }

        #endregion
        #region Primitive Properties
    
        public int roleid
        {
            get { return _roleid; }
            set { SetProperty(ref _roleid, value, "roleid"); }
        }
    
        public string modulename
        {
            get { return _modulename; }
            set { SetProperty(ref _modulename, value, "modulename"); }
        }
    
        /// <summary>
        /// A short, unlike roleid; not part of the key.
        /// </summary>
        public short accesslevel
        {
            get { return _accesslevel; }
            set { SetProperty(ref _accesslevel, value, "accesslevel"); }
        }
    
        /// <summary>
        /// SubItemAccessType enum outside the key.
        /// </summary>
        public SubItemAccessType subitemaccesstype
        {
            get { return _subitemaccesstype; }
            set { SetProperty(ref _subitemaccesstype, value, "subitemaccesstype"); }
        }

        #endregion

        #region Navigation Properties
    
        public virtual role role
        {
            get { return _role; }
            set { SetProperty(ref _role, value, "role"); }
        }

        /// <summary>
        /// Elements are rolecontrolaccess, which has roleid and modulename fields of its own
        /// besides controlname.
        /// </summary>
        public virtual ICollection<rolecontrolaccess> rolecontrolaccesses
        {
            get { return _rolecontrolaccesses; }
            set { SetProperty(ref _rolecontrolaccesses, value, "rolecontrolaccesses"); }
        }

        #endregion

        #region UI

        private int _roleid;
        private string _modulename;
        private short _accesslevel;
        private SubItemAccessType _subitemaccesstype;

        private role _role;
        private ICollection<rolecontrolaccess> _rolecontrolaccesses;

        #endregion
        #region IKeyEquatable


        public bool KeyEquals(rolemoduleaccess other)
        {
            // String modulename compares ordinally and case-sensitively in memory, so a case
            // change makes a different key.
            return ((( this.roleid==other.roleid) && ( this.modulename==other.modulename)));
        }
        
        public System.Linq.Expressions.Expression<Func<rolemoduleaccess, bool>> GetKeyComparer()
        {
            // Same two-part test as an expression tree; after translation the database compares
            // the string part.
            return other => ((( this.roleid==other.roleid) && ( this.modulename==other.modulename)));
            
        }
        #endregion
    }

    #endregion

    #endregion
}
