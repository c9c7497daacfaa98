/*
 * Entity that maps a free-day type string to a free-block category, through freeblockcatid and the
 * freeblockcat navigation. Its key is the surrogate freedayimportmappingid, so nothing here keeps
 * freedaytype unique. Setters go through the base class SetProperty with the property name.
 */
using System;
using Lantavex.Base;
using Lantavex.Entity;

namespace JalnoTro
{
	public class freedayimportmapping : BaseModel, IKeyEquatable<freedayimportmapping>, IComparableByKey<freedayimportmapping>
	{
		private int _freedayimportmappingid;
		private string _freedaytype;
		private int _freeblockcatid;
		private freeblockcat _freeblockcat;

		#region Properties and navigation properties

		public int freedayimportmappingid
		{
			get
			{
				return _freedayimportmappingid;
			}
			set
			{
				this.SetProperty(ref _freedayimportmappingid, value, "freedayimportmappingid");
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
		/// Only the numeric id counts, so two mappings with the same freedaytype but different ids
		/// are different keys; a null other throws.
		/// </summary>
		public bool KeyEquals(freedayimportmapping other)
		{
			return this.freedayimportmappingid == other.freedayimportmappingid;
		}

		/// <summary>
		/// Expression form of KeyEquals for use inside LINQ queries; keep the two in step.
		/// </summary>
		public System.Linq.Expressions.Expression<Func<freedayimportmapping, Boolean>> GetKeyComparer()
		{
			return other => this.freedayimportmappingid == other.freedayimportmappingid;
		}

		#endregion IKeyEquatable
	}
}
