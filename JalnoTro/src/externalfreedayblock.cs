/*
 * Entity for a named block of free days running from fromdate to todate. It is tied to a
 * free-block category through freeblockcatid and the freeblockcat navigation. Each setter passes
 * the new value and the property name to the base class SetProperty. Its key is the pair of id and
 * freeblockcatid, checked in memory by KeyEquals and as a query expression by GetKeyComparer.
 */
using System;
using Lantavex.Base;
using Lantavex.Entity;

namespace JalnoTro
{
	public class externalfreedayblock : BaseModel, IKeyEquatable<externalfreedayblock>, IComparableByKey<externalfreedayblock>
	{
		private string _id;
		private int _freeblockcatid;
		private System.DateTime _fromdate;
		private System.DateTime _todate;
		private string _name;
		private freeblockcat _freeblockcat;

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

		public System.DateTime fromdate
		{
			get
			{
				return _fromdate;
			}
			set
			{
				this.SetProperty(ref _fromdate, value, "fromdate");
			}
		}

		public System.DateTime todate
		{
			get
			{
				return _todate;
			}
			set
			{
				this.SetProperty(ref _todate, value, "todate");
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
		/// Both parts must match. The string id compares by value, so two null ids count as equal,
		/// and freeblockcatid must also be equal. A null other throws.
		/// </summary>
		public bool KeyEquals(externalfreedayblock other)
		{
			return
				this.id == other.id &&
				this.freeblockcatid == other.freeblockcatid;
		}

		/// <summary>
		/// This is the same test as KeyEquals, written as an expression tree so a LINQ provider can
		/// run it inside a query; change both together.
		/// </summary>
		public System.Linq.Expressions.Expression<Func<externalfreedayblock, Boolean>> GetKeyComparer()
		{
			return other =>
				this.id == other.id &&
				this.freeblockcatid == other.freeblockcatid;
		}

		#endregion IKeyEquatable
	}
}
