/*
 * Defines advancedscheduleweek, an entity that ties one advancedschedule to one weekschedule at a
 * position given by weekorder, keyed by the pair (advancedscheduleid, weekorder).
 */
using System;
using System.ComponentModel.DataAnnotations;
using Lantavex.Entity;

namespace JalnoTro
{
	public class advancedscheduleweek : BaseModel, IKeyEquatable<advancedscheduleweek>
	{
		private Int32 _advancedscheduleid;
		private Int16 _weekorder;
		private Int32 _weekscheduleid;
		private advancedschedule _advancedschedule;
		private weekschedule _weekschedule;
		
		public Int32 advancedscheduleid
		{
			get { return _advancedscheduleid; }
			set { SetProperty(ref _advancedscheduleid, value, nameof(advancedscheduleid)); }
		}

		public Int16 weekorder
		{
			get { return _weekorder; }
			set { SetProperty(ref _weekorder, value, nameof(weekorder)); }
		}

		/// <summary>
		/// This is not part of the key, so as far as KeyEquals is concerned the same weekschedule
		/// may sit at several weekorder positions.
		/// </summary>
		public Int32 weekscheduleid
		{
			get { return _weekscheduleid; }
			set { SetProperty(ref _weekscheduleid, value, nameof(weekscheduleid)); }
		}

		public virtual advancedschedule advancedschedule
		{
			get { return _advancedschedule; }
			set { SetProperty(ref _advancedschedule, value, nameof(advancedschedule)); }
		}

		public virtual weekschedule weekschedule
		{
			get { return _weekschedule; }
			set { SetProperty(ref _weekschedule, value, nameof(weekschedule)); }
		}

		/// <summary>
		/// Both key parts must match, and weekscheduleid is ignored. Example: (5, 1) equals (5, 1)
		/// even when the week schedules differ, while (5, 0) and (5, 1) differ.
		/// </summary>
		public bool KeyEquals(advancedscheduleweek other)
		{
			return this.advancedscheduleid == other.advancedscheduleid && this.weekorder == other.weekorder;
		}

		public System.Linq.Expressions.Expression<Func<advancedscheduleweek, bool>> GetKeyComparer()
		{
			return (other) => this.advancedscheduleid == other.advancedscheduleid && this.weekorder == other.weekorder;
		}
	}
}
