/*
 * Entity for a named string setting, where globalstringid is the key and stringvalue is the text,
 * which may be null. Setters go through the base class SetProperty with the property name. Both
 * key methods compare only globalstringid.
 */
using System;
using Lantavex.Base;
using Lantavex.Entity;

namespace JalnoTro
{
	public class globalstring : BaseModel, IKeyEquatable<globalstring>, IComparableByKey<globalstring>
	{
		private string _globalstringid;
		private string _stringvalue;

		#region Properties and navigation properties

		public string globalstringid
		{
			get
			{
				return _globalstringid;
			}
			set
			{
				this.SetProperty(ref _globalstringid, value, "globalstringid");
			}
		}

		public string stringvalue
		{
			get
			{
				return _stringvalue;
			}
			set
			{
				this.SetProperty(ref _stringvalue, value, "stringvalue");
			}
		}

		#endregion Properties and navigation properties

		#region IKeyEquatable

		/// <summary>
		/// String ids match by value; a null other throws.
		/// </summary>
		public bool KeyEquals(globalstring other)
		{
			return this.globalstringid == other.globalstringid;
		}

		public System.Linq.Expressions.Expression<Func<globalstring, Boolean>> GetKeyComparer()
		{
			return other => this.globalstringid == other.globalstringid;
		}

		#endregion IKeyEquatable
	}
}
