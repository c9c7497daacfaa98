/*
 * Represents a named category that owns five child collections: freedayblocks, weekschedules, two
 * kinds of free-day import mapping, and externalfreedayblocks. The constructor sets all five to
 * empty ObservableCollections, so callers can add to them before any load. Validation and display
 * attributes for name come from namedMetadataBase through MetadataType. Identity is freeblockcatid
 * alone.
 */
using Lantavex.Base;
using Lantavex.Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace JalnoTro
{
	/// <summary>
	/// MetadataType matches attributes by member name, so name here picks up the Required and
	/// Display attributes of namedMetadataBase.name, and renaming either side drops them.
	/// </summary>
	[MetadataType(typeof(namedMetadataBase))]
	public class freeblockcat : BaseModel, IKeyEquatable<freeblockcat>, IComparableByKey<freeblockcat>
	{
		public freeblockcat()
		{
			// A collection can be replaced later through its setter, but assigning null removes
			// the empty default these lines provide.
			this.freedayblocks = new System.Collections.ObjectModel.ObservableCollection<freedayblock>();
			this.weekschedules = new System.Collections.ObjectModel.ObservableCollection<weekschedule>();
			this.freedayimportmappings_district = new System.Collections.ObjectModel.ObservableCollection<freedayimportmappings_district>();
			this.freedayimportmappings = new System.Collections.ObjectModel.ObservableCollection<freedayimportmapping>();
			this.externalfreedayblocks = new System.Collections.ObjectModel.ObservableCollection<externalfreedayblock>();
		}
	
	    private int _freeblockcatid;
	    private string _name;
	    private ICollection<freedayblock> _freedayblocks;
	    private ICollection<weekschedule> _weekschedules;
	    private ICollection<freedayimportmappings_district> _freedayimportmappings_district;
	    private ICollection<freedayimportmapping> _freedayimportmappings;
	    private ICollection<externalfreedayblock> _externalfreedayblocks;

		public int freeblockcatid
		{
			get { return _freeblockcatid; }
			set { SetProperty(ref _freeblockcatid, value); }
		}
	
		public string name
		{
			get { return _name; }
			set { SetProperty(ref _name, value); }
		}

		public virtual ICollection<freedayblock> freedayblocks
		{
			get { return _freedayblocks; }
			set { SetProperty(ref _freedayblocks, value); }
		}

		public virtual ICollection<weekschedule> weekschedules
		{
			get { return _weekschedules; }
			set { SetProperty(ref _weekschedules, value); }
		}
	
		public virtual ICollection<freedayimportmappings_district> freedayimportmappings_district
		{
			get { return _freedayimportmappings_district; }
			set {SetProperty(ref _freedayimportmappings_district, value);}
		}
	
		public virtual ICollection<freedayimportmapping> freedayimportmappings
		{
			get { return _freedayimportmappings; }
			set {SetProperty(ref _freedayimportmappings, value);}
		}
	
		public virtual ICollection<externalfreedayblock> externalfreedayblocks
		{
			get { return _externalfreedayblocks; }
			set {SetProperty(ref _externalfreedayblocks, value);}
		}

		/// <summary>
		/// Compares only freeblockcatid, ignoring name and the collections, and throws on a null
		/// other.
		/// </summary>
		public bool KeyEquals(freeblockcat other)
		{
			return freeblockcatid == other.freeblockcatid;
		}

		public Expression<Func<freeblockcat, bool>> GetKeyComparer()
		{
			return other => freeblockcatid == other.freeblockcatid;
		}
	}
}
