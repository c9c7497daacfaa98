/*
 * Holds a named date range from fromdate to todate, tied to a freeblockcat by the non-nullable
 * freeblockcatid, with an optional external id string. Identity is freedayblockid alone, and
 * validation attributes come from the nested freedayblockMetadata.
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
	[MetadataType(typeof(freedayblockMetadata))]
	public class freedayblock : BaseModel, IKeyEquatable<freedayblock>, IComparableByKey<freedayblock>
	{
	    private int _freedayblockid;
	    private int _freeblockcatid;
	    private DateTime _fromdate;
	    private DateTime _todate;
	    private string _name;
	    private string _externalid;
	    private freeblockcat _freeblockcat;

		public int freedayblockid
		{
			get { return _freedayblockid; }
			set { SetProperty(ref _freedayblockid, value); }
		}
	
		public int freeblockcatid
		{
			get { return _freeblockcatid; }
			set { SetProperty(ref _freeblockcatid, value); }
		}
	
		public System.DateTime fromdate
		{
			get { return _fromdate; }
			set { SetProperty(ref _fromdate, value); }
		}
	
		public System.DateTime todate
		{
			get { return _todate; }
			set { SetProperty(ref _todate, value); }
		}
	
		public string name
		{
			get { return _name; }
			set { SetProperty(ref _name, value); }
		}
	
		public string externalid
		{
			get { return _externalid; }
			set { SetProperty(ref _externalid, value); }
		}

		public virtual freeblockcat freeblockcat
		{
			get { return _freeblockcat; }
			set { SetProperty(ref _freeblockcat, value); }
		}

		public bool KeyEquals(freedayblock other)
		{
			return freedayblockid == other.freedayblockid;
		}

		public Expression<Func<freedayblock, bool>> GetKeyComparer()
		{
			return other => freedayblockid == other.freedayblockid;
		}

		/// <summary>
		/// Exists only to carry attributes: it inherits the name attributes from namedMetadataBase
		/// and adds Required on freeblockcat, and its private constructor keeps it from being
		/// instantiated.
		/// </summary>
		internal sealed class freedayblockMetadata : namedMetadataBase
		{
			[Required]
			[Display(Name = "Kategorie")]
			public freeblockcat freeblockcat;

			private freedayblockMetadata()
			{
			}
		}
	}
}
