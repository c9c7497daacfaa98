/*
 * Stores a dated entry with a name, a required activity, an optional external id, and a time
 * window given as fractions of a day. datetimefrom and datetimeto turn those fractions into points
 * in time by adding them as days to dt. The constructor defaults the window to the whole day.
 */
using Lantavex.Base;
using Lantavex.Entity;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace JalnoTro
{
	[MetadataType(typeof(holidayMetadata))]
	public class holiday : BaseModel, IKeyEquatable<holiday>, IComparableByKey<holiday>
	{
	    private int _holidayid;
	    private DateTime _dt;
	    private string _name;
	    private decimal _timefrom;
	    private decimal _timeto;
	    private int _activityid;
	    private string _externalid;
		private activity _activity;

		public holiday()
		{
			// With these defaults, datetimefrom equals dt and datetimeto is dt plus one day.
			this.timefrom = 0;
			this.timeto = 1;
		}

		/// <summary>
		/// Example: timefrom 0.5 and timeto 0.75 on a dt at midnight give 12:00 and 18:00. The
		/// decimal is cast to double for AddDays, which throws if the result leaves the DateTime
		/// range.
		/// </summary>
		public DateTime datetimefrom { get { return this.dt.AddDays((double)this.timefrom); } }
		public DateTime datetimeto { get { return this.dt.AddDays((double)this.timeto); } }

		public int holidayid
		{
			get { return _holidayid;    }
			set {SetProperty(ref _holidayid, value);}
		}
	
		public System.DateTime dt
		{
			get { return _dt; }
			set {SetProperty(ref _dt, value);}
		}
	
		public string name
		{
			get { return _name;    }
			set {SetProperty(ref _name, value);}
		}
	
		public decimal timefrom
		{
			get { return _timefrom;    }
			set {SetProperty(ref _timefrom, value);}
		}
	
		public decimal timeto
		{
			get { return _timeto;}
			set {SetProperty(ref _timeto, value);}
		}
	
		public int activityid
		{
			get {return _activityid;}
			set {SetProperty(ref _activityid, value);}
		}
	
		public string externalid
		{
			get { return _externalid; }
	        set { SetProperty(ref _externalid, value); }
		}

		public virtual activity activity
		{
			get { return _activity; }
			set { SetProperty(ref _activity, value); }
		}

		public bool KeyEquals(holiday other)
		{
			return holidayid == other.holidayid;
		}

		public Expression<Func<holiday, bool>> GetKeyComparer()
		{
			return other => holidayid == other.holidayid;
		}

		internal class holidayMetadata : namedMetadataBase
		{
			[Required]
			[Display(Name = "Aktivita")]
			public activity activity;
		}
	}
}
