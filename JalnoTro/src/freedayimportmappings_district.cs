/*
 * Entity that maps a free-day type string to a free-block category for one district. It holds both
 * foreign keys, districtid and freeblockcatid, beside the district and freeblockcat navigations.
 * Its key is the surrogate freedayimportmapping_districtid only, so as far as this class goes, the
 * same freedaytype and district may appear in several rows. Setters go through the base class
 * SetProperty with the property name.
 */
using System;
using Lantavex.Base;
using Lantavex.Entity;

namespace JalnoTro
{
	public class freedayimportmappings_district : BaseModel, IKeyEquatable<freedayimportmappings_district>, IComparableByKey<freedayimportmappings_district>
	{
		private int _freedayimportmapping_districtid;
		private string _freedaytype;
		private int _districtid;
		private int _freeblockcatid;
		private district _district;
		private freeblockcat _freeblockcat;

		#region Properties and navigation properties

		public int freedayimportmapping_districtid
		{
			get
			{
				return _freedayimportmapping_districtid;
			}
			set
			{
				this.SetProperty(ref _freedayimportmapping_districtid, value, "freedayimportmapping_districtid");
			}
		}

		public string freedaytype
		{
			get
			{
				return _freedaytype;
			}
			set
			{
				this.SetProperty(ref _freedaytype, value, "freedaytype");
			}
		}

		/// <summary>
		/// Each setter touches only its own field, so setting districtid leaves the district
		/// navigation as it is, and the reverse holds too.
		/// </summary>
		public int districtid
		{
			get
			{
				return _districtid;
			}
			set
			{
				this.SetProperty(ref _districtid, value, "districtid");
			}
		}

		public int freeblockcatid
		{
			get
			{
				return _freeblockcatid;
			}
			set
			{
				this.SetProperty(ref _freeblockcatid, value, "freeblockcatid");
			}
		}

		public virtual district district
		{
			get
			{
				return _district;
			}
			set
			{
				this.SetProperty(ref _district, value, "district");
			}
		}

		public virtual freeblockcat freeblockcat
		{
			get
			{
				return _freeblockcat;
			}
			set
			{
				this.SetProperty(ref _freeblockcat, value, "freeblockcat");
			}
		}

		#endregion Properties and navigation properties

		#region IKeyEquatable

		/// <summary>
		/// Compares only the surrogate id; districtid, freedaytype and freeblockcatid play no part.
		/// A null other throws.
		/// </summary>
		public bool KeyEquals(freedayimportmappings_district other)
		{
			return this.freedayimportmapping_districtid == other.freedayimportmapping_districtid;
		}

		public System.Linq.Expressions.Expression<Func<freedayimportmappings_district, Boolean>> GetKeyComparer()
		{
			return other => this.freedayimportmapping_districtid == other.freedayimportmapping_districtid;
		}

		#endregion IKeyEquatable
	}
}
