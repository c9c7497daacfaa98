/*
 * Entity for a named zone with collections of areas and person zone settings. MetadataType
 * attaches the data annotations of namedMetadataBase to this class's matching properties. The
 * constructor starts both navigation collections empty, and setters go through the base class
 * SetProperty with the property name. The key is zoneid alone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Lantavex.Base;
using Lantavex.Entity;

namespace JalnoTro
{
	[MetadataType(typeof(namedMetadataBase))]
	public class zone : BaseModel, IKeyEquatable<zone>, IComparableByKey<zone>
	{
		private int _zoneid;
		private string _name;
		private System.Collections.Generic.ICollection<area> _areas;
		private System.Collections.Generic.ICollection<personsettingszone> _personsettingszones;

		#region Initialize navcollections

		/// <summary>
		/// Collections begin empty instead of null, so callers can add to a new zone right away.
		/// </summary>
		public zone()
		{
			this.areas = new System.Collections.ObjectModel.ObservableCollection<area>();

			this.personsettingszones = new System.Collections.ObjectModel.ObservableCollection<personsettingszone>();
		}

		#endregion Initialize navcollections

		#region Properties and navigation properties

		public int zoneid
		{
			get
			{
				return _zoneid;
			}
			set
			{
				this.SetProperty(ref _zoneid, value, "zoneid");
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

		public virtual ICollection<area> areas
		{
			get
			{
				return _areas;
			}
			set
			{
				this.SetProperty(ref _areas, value, "areas");
			}
		}

		public virtual ICollection<personsettingszone> personsettingszones
		{
			get
			{
				return _personsettingszones;
			}
			set
			{
				this.SetProperty(ref _personsettingszones, value, "personsettingszones");
			}
		}

		#endregion Properties and navigation properties

		#region IKeyEquatable

		/// <summary>
		/// Compares only zoneid; name and collections do not count, and a null other throws.
		/// </summary>
		public bool KeyEquals(zone other)
		{
			return this.zoneid == other.zoneid;
		}

		public System.Linq.Expressions.Expression<Func<zone, Boolean>> GetKeyComparer()
		{
			return other => this.zoneid == other.zoneid;
		}

		#endregion IKeyEquatable
	}
}
