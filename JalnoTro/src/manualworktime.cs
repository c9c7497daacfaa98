/*
 * Entity for a manually entered span of work time for a person, from timefrom to timeto, with its
 * creation time. The activity and the approval, given by approvedpersonid and approvedtime, are
 * optional and stay null until set. It holds two person navigations, person and person1, beside
 * the activity navigation. Setters pass the value and property name to the base class SetProperty,
 * and the key is manworktimeid alone.
 */
using System;
using Lantavex.Base;
using Lantavex.Entity;

namespace JalnoTro
{
	public class manualworktime : BaseModel, IKeyEquatable<manualworktime>, IComparableByKey<manualworktime>
	{
		private int _manworktimeid;
		private int _personid;
		private System.DateTime _creationtime;
		private System.DateTime _timefrom;
		private System.DateTime _timeto;
		private System.Nullable<int> _activityid;
		private System.Nullable<int> _approvedpersonid;
		private System.Nullable<System.DateTime> _approvedtime;
		private activity _activity;
		private person _person;
		private person _person1;

		#region Properties and navigation properties

		public int manworktimeid
		{
			get
			{
				return _manworktimeid;
			}
			set
			{
				this.SetProperty(ref _manworktimeid, value, "manworktimeid");
			}
		}

		public int personid
		{
			get
			{
				return _personid;
			}
			set
			{
				this.SetProperty(ref _personid, value, "personid");
			}
		}

		public System.DateTime creationtime
		{
			get
			{
				return _creationtime;
			}
			set
			{
				this.SetProperty(ref _creationtime, value, "creationtime");
			}
		}

		/// <summary>
		/// The setters of timefrom and timeto do no cross-checks, so the order of the two values is
		/// up to the caller.
		/// </summary>
		public System.DateTime timefrom
		{
			get
			{
				return _timefrom;
			}
			set
			{
				this.SetProperty(ref _timefrom, value, "timefrom");
			}
		}

		public System.DateTime timeto
		{
			get
			{
				return _timeto;
			}
			set
			{
				this.SetProperty(ref _timeto, value, "timeto");
			}
		}

		public System.Nullable<int> activityid
		{
			get
			{
				return _activityid;
			}
			set
			{
				this.SetProperty(ref _activityid, value, "activityid");
			}
		}

		/// <summary>
		/// approvedpersonid and approvedtime are separate nullable fields, and this class does not
		/// require them to be set together.
		/// </summary>
		public System.Nullable<int> approvedpersonid
		{
			get
			{
				return _approvedpersonid;
			}
			set
			{
				this.SetProperty(ref _approvedpersonid, value, "approvedpersonid");
			}
		}

		public System.Nullable<System.DateTime> approvedtime
		{
			get
			{
				return _approvedtime;
			}
			set
			{
				this.SetProperty(ref _approvedtime, value, "approvedtime");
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
				this.SetProperty(ref _activity, value, "activity");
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
				this.SetProperty(ref _person, value, "person");
			}
		}

		public virtual person person1
		{
			get
			{
				return _person1;
			}
			set
			{
				this.SetProperty(ref _person1, value, "person1");
			}
		}

		#endregion Properties and navigation properties

		#region IKeyEquatable

		/// <summary>
		/// Matches on manworktimeid only; person, times and approval do not count. A null other
		/// throws.
		/// </summary>
		public bool KeyEquals(manualworktime other)
		{
			return this.manworktimeid == other.manworktimeid;
		}

		/// <summary>
		/// Expression form of the same test, for use in LINQ queries.
		/// </summary>
		public System.Linq.Expressions.Expression<Func<manualworktime, Boolean>> GetKeyComparer()
		{
			return other => this.manworktimeid == other.manworktimeid;
		}

		#endregion IKeyEquatable
	}
}
