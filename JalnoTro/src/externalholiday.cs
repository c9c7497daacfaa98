/*
 * Entity for a named holiday on a single date dt, keyed by its string id alone. Setters pass
 * through the base class SetProperty with the property name. The two key methods give the same id
 * test, one in memory and one as an expression.
 */
using System;
using Lantavex.Base;
using Lantavex.Entity;

namespace JalnoTro
{
	public class externalholiday : BaseModel, IKeyEquatable<externalholiday>, IComparableByKey<externalholiday>
	{
		private string _id;
		private System.DateTime _dt;
		private string _name;

		#region Properties and navigation properties

		public string id
		{
			get
			{
				return _id;
			}
			set
			{
				this.SetProperty(ref _id, value, "id");
			}
		}

		public System.DateTime dt
		{
			get
			{
				return _dt;
			}
			set
			{
				this.SetProperty(ref _dt, value, "dt");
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

		#endregion Properties and navigation properties

		#region IKeyEquatable

		/// <summary>
		/// Ids compare by string value, so two null ids match; a null other throws.
		/// </summary>
		public bool KeyEquals(externalholiday other)
		{
			return this.id == other.id;
		}

		public System.Linq.Expressions.Expression<Func<externalholiday, Boolean>> GetKeyComparer()
		{
			return other => this.id == other.id;
		}

		#endregion IKeyEquatable
	}
}
