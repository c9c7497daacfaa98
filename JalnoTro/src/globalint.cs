/*
 * Entity for a named integer setting, where globalintid is the string key and intvalue is the
 * number. Setters go through the base class SetProperty. The key methods compare only globalintid,
 * in memory and as a query expression.
 */
using System;
using Lantavex.Base;
using Lantavex.Entity;

namespace JalnoTro
{
	public class globalint : BaseModel, IKeyEquatable<globalint>, IComparableByKey<globalint>
	{
		private string _globalintid;
		private int _intvalue;

		#region Properties and navigation properties

		public string globalintid
		{
			get
			{
				return _globalintid;
			}
			set
			{
				this.SetProperty(ref _globalintid, value, "globalintid");
			}
		}

		public int intvalue
		{
			get
			{
				return _intvalue;
			}
			set
			{
				this.SetProperty(ref _intvalue, value, "intvalue");
			}
		}

		#endregion Properties and navigation properties

		#region IKeyEquatable

		/// <summary>
		/// String ids match by value, two null ids included; a null other throws.
		/// </summary>
		public bool KeyEquals(globalint other)
		{
			return this.globalintid == other.globalintid;
		}

		public System.Linq.Expressions.Expression<Func<globalint, Boolean>> GetKeyComparer()
		{
			return other => this.globalintid == other.globalintid;
		}

		#endregion IKeyEquatable
	}
}
