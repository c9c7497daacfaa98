/*
 * Entity for a message row linked to an exception log through exceptionlogid and the exceptionlog1
 * navigation. Its key is the pair exceptionlogid and innerexceptionlogid, so innerexceptionlogid
 * only has to be unique together with exceptionlogid. The string member already takes the name
 * exceptionlog, so the navigation to the exceptionlog entity is called exceptionlog1. Setters go
 * through the base class SetProperty with the property name.
 */
using System;
using Lantavex.Base;
using Lantavex.Entity;

namespace JalnoTro
{
	public class innerexceptionlog : BaseModel, IKeyEquatable<innerexceptionlog>, IComparableByKey<innerexceptionlog>
	{
		private int _exceptionlogid;
		private int _innerexceptionlogid;
		private string _msg;
		private string _exceptionlog;
		private exceptionlog _exceptionlog1;

		#region Properties and navigation properties

		public int exceptionlogid
		{
			get
			{
				return _exceptionlogid;
			}
			set
			{
				this.SetProperty(ref _exceptionlogid, value, "exceptionlogid");
			}
		}

		public int innerexceptionlogid
		{
			get
			{
				return _innerexceptionlogid;
			}
			set
			{
				this.SetProperty(ref _innerexceptionlogid, value, "innerexceptionlogid");
			}
		}

		public string msg
		{
			get
			{
				return _msg;
			}
			set
			{
				this.SetProperty(ref _msg, value, "msg");
			}
		}

		public string exceptionlog
		{
			get
			{
				return _exceptionlog;
			}
			set
			{
				this.SetProperty(ref _exceptionlog, value, "exceptionlog");
			}
		}

		public virtual exceptionlog exceptionlog1
		{
			get
			{
				return _exceptionlog1;
			}
			set
			{
				this.SetProperty(ref _exceptionlog1, value, "exceptionlog1");
			}
		}

		#endregion Properties and navigation properties

		#region IKeyEquatable

		/// <summary>
		/// Both parts of the composite key must match, so equal innerexceptionlogid values under
		/// different exceptionlogid values are different keys. A null other throws.
		/// </summary>
		public bool KeyEquals(innerexceptionlog other)
		{
			return
				this.exceptionlogid == other.exceptionlogid &&
				this.innerexceptionlogid == other.innerexceptionlogid;
		}

		public System.Linq.Expressions.Expression<Func<innerexceptionlog, Boolean>> GetKeyComparer()
		{
			return other =>
				this.exceptionlogid == other.exceptionlogid &&
				this.innerexceptionlogid == other.innerexceptionlogid;
		}

		#endregion IKeyEquatable
	}
}
