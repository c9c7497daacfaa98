/*
 * Defines three entity classes, activity, activitycategory and activityxform, each deriving from
 * BaseModel and sending every property write through its SetProperty together with the property's
 * name. Scalar properties hold stored values, while the virtual properties hold related entities,
 * either single objects or collections. Each class implements IKeyEquatable by comparing only its
 * single key property, both as an in-memory check (KeyEquals) and as an expression tree
 * (GetKeyComparer) that LINQ code can compose or translate. activity and activitycategory fill
 * their collection properties with empty ObservableCollections in the constructor, but
 * activityxform has no constructor, so its references start null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Lantavex.Entity;
using System.Collections.Generic;

namespace JalnoTro
{
	/// <summary>
	/// MetadataType names namedMetadataBase as the class whose DataAnnotations attributes apply to
	/// members of this class with matching names, so such attributes are read from there rather
	/// than declared here.
	/// </summary>
	[MetadataType(typeof(namedMetadataBase))]
	public class activity : BaseModel, IKeyEquatable<activity>
	{
		/// <summary>
		/// This is the only value used by KeyEquals and GetKeyComparer. A new instance starts at 0,
		/// so two unsaved activities already compare equal by key.
		/// </summary>
		private Int32 _activityid;
		private String _name;
		private Boolean _inside;
		private Boolean _outside;
		private PresenceMode _presencemode;
		private Int32 _color;
		private Boolean _passpresence;
		private Boolean _blockpresence;
		private Boolean _holidays1;
		private Boolean _closeatendofshift;
		/// <summary>
		/// The field stores only the array reference. Changing bytes inside an existing array never
		/// passes through the svgimage setter, so assign a new array when SetProperty has to
		/// receive the change.
		/// </summary>
		private System.Byte[] _svgimage;
		private Nullable<Int16> _appordering;
		/// <summary>
		/// This has the same Int16 type as activitycategory's key actcatid, made nullable so that
		/// no value can be stored. It is written separately from the activitycategory reference,
		/// and nothing in this class keeps the two in step.
		/// </summary>
		private Nullable<Int16> _actcatid;
		private Boolean _closeafterenoughpresence;
		private Boolean _countonlyinfixedschedule;
		/// <summary>
		/// Both delay setters accept any Double, and this class applies no range check or unit
		/// conversion.
		/// </summary>
		private Double _closeatendofshift_delay_hours;
		private Double _closeafterenoughpresence_delay_hours;
		private ICollection<manualworktime> _manualworktimes;
		private ICollection<role> _roles;
		private ICollection<team> _teams;
		private ICollection<worktimerounding> _worktimeroundings;
		private ICollection<vacation> _vacations;
		private ICollection<person> _persons;
		private ICollection<holiday> _holidays;
		private ICollection<authentication> _authentications;
		private ICollection<worktimechange> _worktimechanges;
		private ICollection<activityxform> _activityxforms;
		private ICollection<activityxform> _activityxforms1;
		private ICollection<authentdevactivity> _authentdevactivities;
		private ICollection<devgroupactivity> _devgroupactivities;
		private ICollection<terminalbuttonactivity> _terminalbuttonactivities;
		private ICollection<csbehereglobal> _csbehereglobals;
		private ICollection<person_allactivities> _person_allactivities;
		private ICollection<effauthentication> _effauthentications;
		private ICollection<wiegandbutton> _wiegandbuttons;
		private ICollection<terminalbuttonprevactivity> _terminalbuttonprevactivities;
		private ICollection<relocationrule> _relocationrules;
		private ICollection<relocationrule> _relocationrules1;
		private activitycategory _activitycategory;
		private ICollection<personstdactivity> _personstdactivities;
		private ICollection<personstate> _personstates;
		
		/// <summary>
		/// Every collection property is filled through its setter, so a new activity can be added
		/// to at once without null checks, and ObservableCollection raises CollectionChanged on Add
		/// and Remove. The single activitycategory reference is not set here and starts null.
		/// </summary>
		public activity()
		{
			manualworktimes = new System.Collections.ObjectModel.ObservableCollection<manualworktime>();
			roles = new System.Collections.ObjectModel.ObservableCollection<role>();
			teams = new System.Collections.ObjectModel.ObservableCollection<team>();
			worktimeroundings = new System.Collections.ObjectModel.ObservableCollection<worktimerounding>();
			vacations = new System.Collections.ObjectModel.ObservableCollection<vacation>();
			persons = new System.Collections.ObjectModel.ObservableCollection<person>();
			holidays = new System.Collections.ObjectModel.ObservableCollection<holiday>();
			authentications = new System.Collections.ObjectModel.ObservableCollection<authentication>();
			worktimechanges = new System.Collections.ObjectModel.ObservableCollection<worktimechange>();
			activityxforms = new System.Collections.ObjectModel.ObservableCollection<activityxform>();
			activityxforms1 = new System.Collections.ObjectModel.ObservableCollection<activityxform>();
			authentdevactivities = new System.Collections.ObjectModel.ObservableCollection<authentdevactivity>();
			devgroupactivities = new System.Collections.ObjectModel.ObservableCollection<devgroupactivity>();
			terminalbuttonactivities = new System.Collections.ObjectModel.ObservableCollection<terminalbuttonactivity>();
			csbehereglobals = new System.Collections.ObjectModel.ObservableCollection<csbehereglobal>();
			person_allactivities = new System.Collections.ObjectModel.ObservableCollection<person_allactivities>();
			effauthentications = new System.Collections.ObjectModel.ObservableCollection<effauthentication>();
			wiegandbuttons = new System.Collections.ObjectModel.ObservableCollection<wiegandbutton>();
			terminalbuttonprevactivities = new System.Collections.ObjectModel.ObservableCollection<terminalbuttonprevactivity>();
			relocationrules = new System.Collections.ObjectModel.ObservableCollection<relocationrule>();
			relocationrules1 = new System.Collections.ObjectModel.ObservableCollection<relocationrule>();
			personstdactivities = new System.Collections.ObjectModel.ObservableCollection<personstdactivity>();
			personstates = new System.Collections.ObjectModel.ObservableCollection<personstate>();
		}

		/// <summary>
		/// Each write passes nameof(activityid), so renaming the property keeps the passed name in
		/// step. Every property in this file follows the same pattern.
		/// </summary>
		public Int32 activityid
		{
			get { return _activityid; }
			set { SetProperty(ref _activityid, value, nameof(activityid)); }
		}

		public String name
		{
			get { return _name; }
			set { SetProperty(ref _name, value, nameof(name)); }
		}

		public Boolean inside
		{
			get { return _inside; }
			set { SetProperty(ref _inside, value, nameof(inside)); }
		}

		public Boolean outside
		{
			get { return _outside; }
			set { SetProperty(ref _outside, value, nameof(outside)); }
		}

		public PresenceMode presencemode
		{
			get { return _presencemode; }
			set { SetProperty(ref _presencemode, value, nameof(presencemode)); }
		}

		public Int32 color
		{
			get { return _color; }
			set { SetProperty(ref _color, value, nameof(color)); }
		}

		public Boolean passpresence
		{
			get { return _passpresence; }
			set { SetProperty(ref _passpresence, value, nameof(passpresence)); }
		}

		public Boolean blockpresence
		{
			get { return _blockpresence; }
			set { SetProperty(ref _blockpresence, value, nameof(blockpresence)); }
		}

		/// <summary>
		/// This Boolean flag is separate from the holidays collection property, and assigning one
		/// never affects the other.
		/// </summary>
		public Boolean holidays1
		{
			get { return _holidays1; }
			set { SetProperty(ref _holidays1, value, nameof(holidays1)); }
		}

		public Boolean closeatendofshift
		{
			get { return _closeatendofshift; }
			set { SetProperty(ref _closeatendofshift, value, nameof(closeatendofshift)); }
		}

		public System.Byte[] svgimage
		{
			get { return _svgimage; }
			set { SetProperty(ref _svgimage, value, nameof(svgimage)); }
		}

		public Nullable<Int16> appordering
		{
			get { return _appordering; }
			set { SetProperty(ref _appordering, value, nameof(appordering)); }
		}

		public Nullable<Int16> actcatid
		{
			get { return _actcatid; }
			set { SetProperty(ref _actcatid, value, nameof(actcatid)); }
		}

		public Boolean closeafterenoughpresence
		{
			get { return _closeafterenoughpresence; }
			set { SetProperty(ref _closeafterenoughpresence, value, nameof(closeafterenoughpresence)); }
		}

		public Boolean countonlyinfixedschedule
		{
			get { return _countonlyinfixedschedule; }
			set { SetProperty(ref _countonlyinfixedschedule, value, nameof(countonlyinfixedschedule)); }
		}

		public Double closeatendofshift_delay_hours
		{
			get { return _closeatendofshift_delay_hours; }
			set { SetProperty(ref _closeatendofshift_delay_hours, value, nameof(closeatendofshift_delay_hours)); }
		}

		public Double closeafterenoughpresence_delay_hours
		{
			get { return _closeafterenoughpresence_delay_hours; }
			set { SetProperty(ref _closeafterenoughpresence_delay_hours, value, nameof(closeafterenoughpresence_delay_hours)); }
		}

		/// <summary>
		/// Because the property is virtual, a derived type can override the getter and setter. The
		/// setter accepts any ICollection, including null, which replaces the ObservableCollection
		/// set by the constructor.
		/// </summary>
		public virtual ICollection<manualworktime> manualworktimes
		{
			get { return _manualworktimes; }
			set { SetProperty(ref _manualworktimes, value, nameof(manualworktimes)); }
		}

		public virtual ICollection<role> roles
		{
			get { return _roles; }
			set { SetProperty(ref _roles, value, nameof(roles)); }
		}

		public virtual ICollection<team> teams
		{
			get { return _teams; }
			set { SetProperty(ref _teams, value, nameof(teams)); }
		}

		public virtual ICollection<worktimerounding> worktimeroundings
		{
			get { return _worktimeroundings; }
			set { SetProperty(ref _worktimeroundings, value, nameof(worktimeroundings)); }
		}

		public virtual ICollection<vacation> vacations
		{
			get { return _vacations; }
			set { SetProperty(ref _vacations, value, nameof(vacations)); }
		}

		public virtual ICollection<person> persons
		{
			get { return _persons; }
			set { SetProperty(ref _persons, value, nameof(persons)); }
		}

		public virtual ICollection<holiday> holidays
		{
			get { return _holidays; }
			set { SetProperty(ref _holidays, value, nameof(holidays)); }
		}

		public virtual ICollection<authentication> authentications
		{
			get { return _authentications; }
			set { SetProperty(ref _authentications, value, nameof(authentications)); }
		}

		public virtual ICollection<worktimechange> worktimechanges
		{
			get { return _worktimechanges; }
			set { SetProperty(ref _worktimechanges, value, nameof(worktimechanges)); }
		}

		public virtual ICollection<activityxform> activityxforms
		{
			get { return _activityxforms; }
			set { SetProperty(ref _activityxforms, value, nameof(activityxforms)); }
		}

		/// <summary>
		/// This is a second activityxform collection, kept apart from activityxforms. activityxform
		/// refers to activity twice, through fromactivity and toactivity, and this class does not
		/// state which collection gathers which side.
		/// </summary>
		public virtual ICollection<activityxform> activityxforms1
		{
			get { return _activityxforms1; }
			set { SetProperty(ref _activityxforms1, value, nameof(activityxforms1)); }
		}

		public virtual ICollection<authentdevactivity> authentdevactivities
		{
			get { return _authentdevactivities; }
			set { SetProperty(ref _authentdevactivities, value, nameof(authentdevactivities)); }
		}

		public virtual ICollection<devgroupactivity> devgroupactivities
		{
			get { return _devgroupactivities; }
			set { SetProperty(ref _devgroupactivities, value, nameof(devgroupactivities)); }
		}

		public virtual ICollection<terminalbuttonactivity> terminalbuttonactivities
		{
			get { return _terminalbuttonactivities; }
			set { SetProperty(ref _terminalbuttonactivities, value, nameof(terminalbuttonactivities)); }
		}

		public virtual ICollection<csbehereglobal> csbehereglobals
		{
			get { return _csbehereglobals; }
			set { SetProperty(ref _csbehereglobals, value, nameof(csbehereglobals)); }
		}

		public virtual ICollection<person_allactivities> person_allactivities
		{
			get { return _person_allactivities; }
			set { SetProperty(ref _person_allactivities, value, nameof(person_allactivities)); }
		}

		public virtual ICollection<effauthentication> effauthentications
		{
			get { return _effauthentications; }
			set { SetProperty(ref _effauthentications, value, nameof(effauthentications)); }
		}

		public virtual ICollection<wiegandbutton> wiegandbuttons
		{
			get { return _wiegandbuttons; }
			set { SetProperty(ref _wiegandbuttons, value, nameof(wiegandbuttons)); }
		}

		public virtual ICollection<terminalbuttonprevactivity> terminalbuttonprevactivities
		{
			get { return _terminalbuttonprevactivities; }
			set { SetProperty(ref _terminalbuttonprevactivities, value, nameof(terminalbuttonprevactivities)); }
		}

		public virtual ICollection<relocationrule> relocationrules
		{
			get { return _relocationrules; }
			set { SetProperty(ref _relocationrules, value, nameof(relocationrules)); }
		}

		/// <summary>
		/// It has the same element type as relocationrules but is a separate collection, so adding
		/// to one never adds to the other.
		/// </summary>
		public virtual ICollection<relocationrule> relocationrules1
		{
			get { return _relocationrules1; }
			set { SetProperty(ref _relocationrules1, value, nameof(relocationrules1)); }
		}

		/// <summary>
		/// The constructor does not set this single reference, so it starts null, and it is stored
		/// apart from actcatid.
		/// </summary>
		public virtual activitycategory activitycategory
		{
			get { return _activitycategory; }
			set { SetProperty(ref _activitycategory, value, nameof(activitycategory)); }
		}

		public virtual ICollection<personstdactivity> personstdactivities
		{
			get { return _personstdactivities; }
			set { SetProperty(ref _personstdactivities, value, nameof(personstdactivities)); }
		}

		public virtual ICollection<personstate> personstates
		{
			get { return _personstates; }
			set { SetProperty(ref _personstates, value, nameof(personstates)); }
		}

		/// <summary>
		/// Only activityid is compared, and every other property is ignored. other must not be
		/// null, because reading other.activityid on null throws NullReferenceException. Example:
		/// two activities with id 7 but different names give true.
		/// </summary>
		public bool KeyEquals(activity other)
		{
			return this.activityid == other.activityid;
		}

		/// <summary>
		/// The lambda captures this rather than a copy of activityid, so the id is read each time
		/// the compiled delegate runs or the tree is translated. Example: a comparer built while
		/// the id is 3 matches an activity with id 9 once activityid is set to 9.
		/// </summary>
		public System.Linq.Expressions.Expression<Func<activity, bool>> GetKeyComparer()
		{
			return (other) => this.activityid == other.activityid;
		}
	}
	
	/// <summary>
	/// This category entity is keyed by Int16 actcatid, and its constructor fills both collections
	/// with empty ObservableCollections. Its activities collection and activity.activitycategory
	/// are separate properties, so assigning one side never updates the other here.
	/// </summary>
	public class activitycategory : BaseModel, IKeyEquatable<activitycategory>
	{
		private Int16 _actcatid;
		private String _name;
		private ICollection<activity> _activities;
		private ICollection<personstdactivity> _personstdactivities;
		
		public activitycategory()
		{
			activities = new System.Collections.ObjectModel.ObservableCollection<activity>();
			personstdactivities = new System.Collections.ObjectModel.ObservableCollection<personstdactivity>();
		}

		public Int16 actcatid
		{
			get { return _actcatid; }
			set { SetProperty(ref _actcatid, value, nameof(actcatid)); }
		}

		public String name
		{
			get { return _name; }
			set { SetProperty(ref _name, value, nameof(name)); }
		}

		public virtual ICollection<activity> activities
		{
			get { return _activities; }
			set { SetProperty(ref _activities, value, nameof(activities)); }
		}

		public virtual ICollection<personstdactivity> personstdactivities
		{
			get { return _personstdactivities; }
			set { SetProperty(ref _personstdactivities, value, nameof(personstdactivities)); }
		}

		/// <summary>
		/// The key check uses actcatid alone, and a null other throws NullReferenceException.
		/// </summary>
		public bool KeyEquals(activitycategory other)
		{
			return this.actcatid == other.actcatid;
		}

		/// <summary>
		/// Like activity.GetKeyComparer, it captures this, so the current actcatid is read when the
		/// expression is evaluated rather than when it is built.
		/// </summary>
		public System.Linq.Expressions.Expression<Func<activitycategory, bool>> GetKeyComparer()
		{
			return (other) => this.actcatid == other.actcatid;
		}
	}
	
	/// <summary>
	/// With no constructor, fromactivity, toactivity, worktimerounding and weekschedule start null
	/// and the Int32 ids start at 0 until they are assigned.
	/// </summary>
	public class activityxform : BaseModel, IKeyEquatable<activityxform>
	{
		private Int32 _activityxformid;
		private Int32 _worktimeroundingid;
		private Int32 _fromactivityid;
		private ActivityXFormCondition _condition;
		private Int32 _toactivityid;
		private Nullable<Int32> _weekscheduleid;
		private activity _fromactivity;
		private activity _toactivity;
		private worktimerounding _worktimerounding;
		private weekschedule _weekschedule;
		
		public Int32 activityxformid
		{
			get { return _activityxformid; }
			set { SetProperty(ref _activityxformid, value, nameof(activityxformid)); }
		}

		public Int32 worktimeroundingid
		{
			get { return _worktimeroundingid; }
			set { SetProperty(ref _worktimeroundingid, value, nameof(worktimeroundingid)); }
		}

		/// <summary>
		/// fromactivityid and fromactivity are written independently, and nothing here keeps the id
		/// equal to the referenced activity's activityid. The same holds for toactivityid and
		/// toactivity.
		/// </summary>
		public Int32 fromactivityid
		{
			get { return _fromactivityid; }
			set { SetProperty(ref _fromactivityid, value, nameof(fromactivityid)); }
		}

		public ActivityXFormCondition condition
		{
			get { return _condition; }
			set { SetProperty(ref _condition, value, nameof(condition)); }
		}

		public Int32 toactivityid
		{
			get { return _toactivityid; }
			set { SetProperty(ref _toactivityid, value, nameof(toactivityid)); }
		}

		/// <summary>
		/// Unlike worktimeroundingid, fromactivityid and toactivityid, this id is nullable, and
		/// null means no weekschedule id is stored.
		/// </summary>
		public Nullable<Int32> weekscheduleid
		{
			get { return _weekscheduleid; }
			set { SetProperty(ref _weekscheduleid, value, nameof(weekscheduleid)); }
		}

		public virtual activity fromactivity
		{
			get { return _fromactivity; }
			set { SetProperty(ref _fromactivity, value, nameof(fromactivity)); }
		}

		public virtual activity toactivity
		{
			get { return _toactivity; }
			set { SetProperty(ref _toactivity, value, nameof(toactivity)); }
		}

		public virtual worktimerounding worktimerounding
		{
			get { return _worktimerounding; }
			set { SetProperty(ref _worktimerounding, value, nameof(worktimerounding)); }
		}

		public virtual weekschedule weekschedule
		{
			get { return _weekschedule; }
			set { SetProperty(ref _weekschedule, value, nameof(weekschedule)); }
		}

		/// <summary>
		/// Identity rests on activityxformid alone. Two rows with the same from and to pair but ids
		/// 4 and 5 compare unequal.
		/// </summary>
		public bool KeyEquals(activityxform other)
		{
			return this.activityxformid == other.activityxformid;
		}

		public System.Linq.Expressions.Expression<Func<activityxform, bool>> GetKeyComparer()
		{
			return (other) => this.activityxformid == other.activityxformid;
		}
	}
}
