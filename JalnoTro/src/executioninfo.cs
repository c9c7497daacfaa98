/*
 * Records one run tied to a scheduledjob: start and finish times, an optional scheduled time and
 * trigger number, a success flag, result text, and an optional link to an exceptionlog. Identity
 * is executioninfoid alone. Duration is derived from start and finish rather than stored.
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
	public class executioninfo : BaseModel, IKeyEquatable<executioninfo>, IComparableByKey<executioninfo>
	{
	    private int _executioninfoid;
	    /// <summary>
	    /// Non-nullable, so every record carries a job id, and an unset value is 0.
	    /// </summary>
	    private int _scheduledjobid;
		private DateTime _start;
		private DateTime _finish;
		private DateTime? _scheduled;
	    private int? _triggerno;
	    private bool _success;
		private string _result;
		/// <summary>
		/// Nullable, so a record may have no linked exceptionlog.
		/// </summary>
		private int? _exceptionlogid;
		private exceptionlog _exceptionlog;
		private scheduledjob _scheduledjob;

		public int executioninfoid
		{
			get { return _executioninfoid; }
			set { SetProperty(ref _executioninfoid, value); }
		}
	
		public int scheduledjobid
		{
			get { return _scheduledjobid; }
			set { SetProperty(ref _scheduledjobid, value); }
		}
	
		public System.DateTime start
		{
			get { return _start; }
			set { SetProperty(ref _start, value); }
		}

		public System.DateTime finish
		{
			get { return _finish; }
			set { SetProperty(ref _finish, value); }
		}

		public System.DateTime? scheduled
		{
			get { return _scheduled; }
			set { SetProperty(ref _scheduled, value); }
		}

		public int? triggerno
		{
			get { return _triggerno; }
			set { SetProperty(ref _triggerno, value); }
		}

		public bool success
		{
			get { return _success; }
			set { SetProperty(ref _success, value); }
		}

		public string result
		{
			get { return _result; }
			set { SetProperty(ref _result, value); }
		}

		public int? exceptionlogid
		{
			get { return _exceptionlogid; }
			set { SetProperty(ref _exceptionlogid, value); }
		}

		public virtual exceptionlog exceptionlog
		{
			get { return _exceptionlog; }
			set { SetProperty(ref _exceptionlog, value); }
		}
	
		public virtual scheduledjob scheduledjob
		{
			get { return _scheduledjob; }
			set { SetProperty(ref _scheduledjob, value); }
		}

		public bool KeyEquals(executioninfo other)
		{
			return executioninfoid == other.executioninfoid;
		}

		public Expression<Func<executioninfo, bool>> GetKeyComparer()
		{
			return other => executioninfoid == other.executioninfoid;
		}

		/// <summary>
		/// Computed as finish minus start on each read: start 10:00:00 and finish 10:02:30 give
		/// 00:02:30. If finish is still default(DateTime), the result is negative.
		/// </summary>
		public TimeSpan Duration { get { return finish - start; } }
	}
}
