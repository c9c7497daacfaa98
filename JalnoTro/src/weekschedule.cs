/*
 * Entity for a weekly schedule: a named set of shift rows plus links to roles, teams, duty
 * schedules, controllers and other items. The constructor fills every navigation collection with
 * an empty ObservableCollection. The computed members IsFloating, DaysStr, HoursSum and
 * UsedInRoles read these collections on each access without caching. MakeNotFloating changes the
 * shifts in place, and Duplicate builds a renamed copy of the schedule with copies of its shifts
 * and adds it to a target context. The key is weekscheduleid alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lantavex.Base;
using Lantavex.Entity;
using JalnoTro.ExtendedEntity;

namespace JalnoTro
{
	public class weekschedule : BaseModel, IDuplicatable<CsbehereDbContext, weekschedule>, IKeyEquatable<weekschedule>, IComparableByKey<weekschedule>
	{
		private int _weekscheduleid;
		private string _name;
		private System.Nullable<System.DateTime> _shiftscreatedfrom;
		private System.Nullable<System.DateTime> _shiftscreatedto;
		private System.Collections.Generic.ICollection<advancedscheduleweek> _advancedscheduleweeks;
		private System.Collections.Generic.ICollection<rolearea> _roleareas;
		private System.Collections.Generic.ICollection<shift> _shifts;
		private System.Collections.Generic.ICollection<team> _teams;
		private System.Collections.Generic.ICollection<persondutyschedule> _persondutyschedules;
		private System.Collections.Generic.ICollection<roledevice> _roledevices;
		private System.Collections.Generic.ICollection<rolenoarea> _rolenoareas;
		private System.Collections.Generic.ICollection<freeblockcat> _freeblockcats;
		private System.Collections.Generic.ICollection<activityxform> _activityxforms;
		private System.Collections.Generic.ICollection<persondutytemplate> _persondutytemplates;
		private System.Collections.Generic.ICollection<controller> _controllers;
		private System.Collections.Generic.ICollection<roleterminalbutton> _roleterminalbuttons;
		// Whether schedule has shift with floating hours
		public bool IsFloating => shifts.Any(s => s.floatingcomputed); // non-modifyng shifts.

		/// <summary>
		/// Collapses each shift's start window to its latest start and its end window to its
		/// earliest end. The chained assignment runs right to left, so standardfromtime and then
		/// minfromtime take maxfromtime. For example, a start window of 7:00 to 9:00 and an end
		/// window of 15:00 to 17:00 become a start of 9:00 and an end of 15:00. maxfromtime and
		/// mintotime are left unchanged.
		/// </summary>
		public void MakeNotFloating()
		{
			foreach (var s in shifts)
			{
				s.minfromtime = s.standardfromtime = s.maxfromtime;
				s.maxtotime = s.mintotime;
			}
		}

		// Return string with all days and hours that are in this schedule.
		public string DaysStr
		{
			get
			{
				// With no shifts, a fixed Czech message is returned in place of an empty list.
				if (shifts.Count == 0) return "V tomto plánu nejsou žádné dny";

				// Day names come from the thread's current UI culture, not from
				// ModelResources.Culture.
				var dtf = System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat;
				// Shifts are sorted by weekday, and each prints as its shortest day name followed
				// by its hours in parentheses. The custom format drops trailing zeros, so 8.50
				// hours prints as 8.5 and 8 prints as 8. With en-US as both current and UI
				// culture, two shifts give "Mo (8), Tu (7.5)". Two shifts on the same weekday give
				// two entries.
				return string.Join(", ", shifts.OrderBy(s => s.weekday)
						.Select(s => string.Format("{0} ({1:0.####################})",
							dtf.GetShortestDayName(s.weekday.ToDayOfWeek()), s.hours)));
			}
		}

		/// <summary>
		/// Adds up the hours of all shifts; an empty schedule gives 0.
		/// </summary>
		public decimal HoursSum => shifts.Sum(s => s.hours);

		#region Duplicatable implementation

		/// <summary>
		/// Makes a new schedule named with the Czech prefix "Kopie - " and copies of each shift's
		/// weekday, time window and hours. Only shifts are copied: roles, teams, the other
		/// collections, shiftscreatedfrom and shiftscreatedto are not, and weekscheduleid is left
		/// at its default. The copy is added to targetctx.weekschedules and returned, and saving is
		/// left to the caller.
		/// </summary>
		public weekschedule Duplicate(CsbehereDbContext targetctx)
		{

			var ws = new weekschedule
			{
				name = "Kopie - " + name
			};
			// copy shifts
			foreach (var s in shifts)
			{
				// The initializer sets no id or schedule reference on the new shift; it belongs to
				// the copy only by being added to ws.shifts.
				ws.shifts.Add(new shift
				{
					weekday = s.weekday,
					minfromtime = s.minfromtime,
					maxfromtime = s.maxfromtime,
					mintotime = s.mintotime,
					maxtotime = s.maxtotime,
					hours = s.hours,
					standardfromtime = s.standardfromtime
				});
			}

			targetctx.weekschedules.Add(ws);
			return ws;
		}

		#endregion Duplicatable implementation

		#region Other

		/// <summary>
		/// Collects the role of each rolearea, roledevice and rolenoarea link and drops repeats
		/// with Distinct, which uses the role type's equality. The query is lazy, so it reads the
		/// current collections each time it is enumerated.
		/// </summary>
		public IEnumerable<role> UsedInRoles =>
			roleareas.Select(ra => ra.role)
				.Concat(roledevices.Select(rd => rd.role))
				.Concat(rolenoareas.Select(rna => rna.role)).Distinct();

		#endregion Other

		#region Initialize navcollections

		/// <summary>
		/// Every navigation collection starts empty rather than null. Duplicate relies on this when
		/// it calls ws.shifts.Add on a fresh instance, and so do the computed members when they
		/// call Any, Sum or Select.
		/// </summary>
		public weekschedule()
		{
			this.advancedscheduleweeks = new System.Collections.ObjectModel.ObservableCollection<advancedscheduleweek>();

			this.roleareas = new System.Collections.ObjectModel.ObservableCollection<rolearea>();

			this.shifts = new System.Collections.ObjectModel.ObservableCollection<shift>();

			this.teams = new System.Collections.ObjectModel.ObservableCollection<team>();

			this.persondutyschedules = new System.Collections.ObjectModel.ObservableCollection<persondutyschedule>();

			this.roledevices = new System.Collections.ObjectModel.ObservableCollection<roledevice>();

			this.rolenoareas = new System.Collections.ObjectModel.ObservableCollection<rolenoarea>();

			this.freeblockcats = new System.Collections.ObjectModel.ObservableCollection<freeblockcat>();

			this.activityxforms = new System.Collections.ObjectModel.ObservableCollection<activityxform>();

			this.persondutytemplates = new System.Collections.ObjectModel.ObservableCollection<persondutytemplate>();

			this.controllers = new System.Collections.ObjectModel.ObservableCollection<controller>();

			this.roleterminalbuttons = new System.Collections.ObjectModel.ObservableCollection<roleterminalbutton>();
		}

		#endregion Initialize navcollections

		#region Properties and navigation properties

		public int weekscheduleid
		{
			get
			{
				return _weekscheduleid;
			}
			set
			{
				this.SetProperty(ref _weekscheduleid, value, "weekscheduleid");
			}
		}

		public string name
		{
			get
			{
				return _name;
			}
			set
			{
				this.SetProperty(ref _name, value, "name");
			}
		}

		/// <summary>
		/// This field is nullable, and Duplicate does not carry it over, nor shiftscreatedto.
		/// </summary>
		public System.Nullable<System.DateTime> shiftscreatedfrom
		{
			get
			{
				return _shiftscreatedfrom;
			}
			set
			{
				this.SetProperty(ref _shiftscreatedfrom, value, "shiftscreatedfrom");
			}
		}

		public System.Nullable<System.DateTime> shiftscreatedto
		{
			get
			{
				return _shiftscreatedto;
			}
			set
			{
				this.SetProperty(ref _shiftscreatedto, value, "shiftscreatedto");
			}
		}

		public virtual ICollection<advancedscheduleweek> advancedscheduleweeks
		{
			get
			{
				return _advancedscheduleweeks;
			}
			set
			{
				this.SetProperty(ref _advancedscheduleweeks, value, "advancedscheduleweeks");
			}
		}

		public virtual ICollection<rolearea> roleareas
		{
			get
			{
				return _roleareas;
			}
			set
			{
				this.SetProperty(ref _roleareas, value, "roleareas");
			}
		}

		public virtual ICollection<shift> shifts
		{
			get
			{
				return _shifts;
			}
			set
			{
				this.SetProperty(ref _shifts, value, "shifts");
			}
		}

		public virtual ICollection<team> teams
		{
			get
			{
				return _teams;
			}
			set
			{
				this.SetProperty(ref _teams, value, "teams");
			}
		}

		public virtual ICollection<persondutyschedule> persondutyschedules
		{
			get
			{
				return _persondutyschedules;
			}
			set
			{
				this.SetProperty(ref _persondutyschedules, value, "persondutyschedules");
			}
		}

		public virtual ICollection<roledevice> roledevices
		{
			get
			{
				return _roledevices;
			}
			set
			{
				this.SetProperty(ref _roledevices, value, "roledevices");
			}
		}

		public virtual ICollection<rolenoarea> rolenoareas
		{
			get
			{
				return _rolenoareas;
			}
			set
			{
				this.SetProperty(ref _rolenoareas, value, "rolenoareas");
			}
		}

		public virtual ICollection<freeblockcat> freeblockcats
		{
			get
			{
				return _freeblockcats;
			}
			set
			{
				this.SetProperty(ref _freeblockcats, value, "freeblockcats");
			}
		}

		public virtual ICollection<activityxform> activityxforms
		{
			get
			{
				return _activityxforms;
			}
			set
			{
				this.SetProperty(ref _activityxforms, value, "activityxforms");
			}
		}

		public virtual ICollection<persondutytemplate> persondutytemplates
		{
			get
			{
				return _persondutytemplates;
			}
			set
			{
				this.SetProperty(ref _persondutytemplates, value, "persondutytemplates");
			}
		}

		public virtual ICollection<controller> controllers
		{
			get
			{
				return _controllers;
			}
			set
			{
				this.SetProperty(ref _controllers, value, "controllers");
			}
		}

		public virtual ICollection<roleterminalbutton> roleterminalbuttons
		{
			get
			{
				return _roleterminalbuttons;
			}
			set
			{
				this.SetProperty(ref _roleterminalbuttons, value, "roleterminalbuttons");
			}
		}

		#endregion Properties and navigation properties

		#region IKeyEquatable

		/// <summary>
		/// Matches on weekscheduleid only; a null other throws.
		/// </summary>
		public bool KeyEquals(weekschedule other)
		{
			return this.weekscheduleid == other.weekscheduleid;
		}

		public System.Linq.Expressions.Expression<Func<weekschedule, Boolean>> GetKeyComparer()
		{
			return other => this.weekscheduleid == other.weekscheduleid;
		}

		#endregion IKeyEquatable
	}
}
