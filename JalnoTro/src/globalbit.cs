/*
 * Entity for a named boolean setting, where globalbitid is the string key and bitvalue is the
 * flag. Setters go through the base class SetProperty. KeyEquals and GetKeyComparer test the same
 * key, in memory and as an expression.
 */
using System;
using Lantavex.Base;
using Lantavex.Entity;

namespace JalnoTro
{
	public class globalbit : BaseModel, IKeyEquatable<globalbit>, IComparableByKey<globalbit>
	{
		private string _globalbitid;
		private bool _bitvalue;

		#region Properties and navigation properties

		public string globalbitid
		{
			get
			{
				return _globalbitid;
			}
			set
			{
				this.SetProperty(ref _globalbitid, value, "globalbitid");
			}
		}

		public bool bitvalue
		{
			get
			{
				return _bitvalue;
			}
			set
			{
				this.SetProperty(ref _bitvalue, value, "bitvalue");
			}
		}

		#endregion Properties and navigation properties

		#region IKeyEquatable

		/// <summary>
		/// Ids match by string value; a null other throws.
		/// </summary>
		public bool KeyEquals(globalbit other)
		{
			return this.globalbitid == other.globalbitid;
		}

		public System.Linq.Expressions.Expression<Func<globalbit, Boolean>> GetKeyComparer()
		{
			return other => this.globalbitid == other.globalbitid;
		}

		#endregion IKeyEquatable
	}
}
