/*
 * Entity that ties a string key, globalpersongroupid, to a person group through the persongroupid
 * foreign key and the persongroup navigation. Setters go through the base class SetProperty with
 * the property name. Each setter touches only its own field, so setting persongroupid or
 * persongroup leaves the other unchanged.
 */
using System;
using Lantavex.Base;
using Lantavex.Entity;

namespace JalnoTro
{
	public class globalpersongroup : BaseModel, IKeyEquatable<globalpersongroup>, IComparableByKey<globalpersongroup>
	{
		private string _globalpersongroupid;
		private int _persongroupid;
		private persongroup _persongroup;

		#region Properties and navigation properties

		public string globalpersongroupid
		{
			get
			{
				return _globalpersongroupid;
			}
			set
			{
				this.SetProperty(ref _globalpersongroupid, value, "globalpersongroupid");
			}
		}

		public int persongroupid
		{
			get
			{
				return _persongroupid;
			}
			set
			{
				this.SetProperty(ref _persongroupid, value, "persongroupid");
			}
		}

		public virtual persongroup persongroup
		{
			get
			{
				return _persongroup;
			}
			set
			{
				this.SetProperty(ref _persongroup, value, "persongroup");
			}
		}

		#endregion Properties and navigation properties

		#region IKeyEquatable

		/// <summary>
		/// Only the string key counts, so two rows pointing at the same person group are still
		/// different keys.
		/// </summary>
		public bool KeyEquals(globalpersongroup other)
		{
			return this.globalpersongroupid == other.globalpersongroupid;
		}

		public System.Linq.Expressions.Expression<Func<globalpersongroup, Boolean>> GetKeyComparer()
		{
			return other => this.globalpersongroupid == other.globalpersongroupid;
		}

		#endregion IKeyEquatable
	}
}
