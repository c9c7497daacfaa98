/*
 * Entity for an email address with three notification flags: offline controllers, a service that
 * is not running, and failed jobs. It is keyed by the numeric globalemailid, so as far as this
 * class goes, the same address may be stored in several rows. Setters pass the value and property
 * name to the base class SetProperty.
 */
using System;
using Lantavex.Base;
using Lantavex.Entity;

namespace JalnoTro
{
	public class globalemail : BaseModel, IKeyEquatable<globalemail>, IComparableByKey<globalemail>
	{
		private int _globalemailid;
		private string _email;
		private bool _notifyofflinecontrollers;
		private bool _notifyservicenotrunning;
		private bool _notifyfailedjobs;

		#region Properties and navigation properties

		public int globalemailid
		{
			get
			{
				return _globalemailid;
			}
			set
			{
				this.SetProperty(ref _globalemailid, value, "globalemailid");
			}
		}

		public string email
		{
			get
			{
				return _email;
			}
			set
			{
				this.SetProperty(ref _email, value, "email");
			}
		}

		/// <summary>
		/// The three flags are set independently of each other, and this class allows all of them
		/// to be false at once.
		/// </summary>
		public bool notifyofflinecontrollers
		{
			get
			{
				return _notifyofflinecontrollers;
			}
			set
			{
				this.SetProperty(ref _notifyofflinecontrollers, value, "notifyofflinecontrollers");
			}
		}

		public bool notifyservicenotrunning
		{
			get
			{
				return _notifyservicenotrunning;
			}
			set
			{
				this.SetProperty(ref _notifyservicenotrunning, value, "notifyservicenotrunning");
			}
		}

		public bool notifyfailedjobs
		{
			get
			{
				return _notifyfailedjobs;
			}
			set
			{
				this.SetProperty(ref _notifyfailedjobs, value, "notifyfailedjobs");
			}
		}

		#endregion Properties and navigation properties

		#region IKeyEquatable

		/// <summary>
		/// Only globalemailid counts, not the address; a null other throws.
		/// </summary>
		public bool KeyEquals(globalemail other)
		{
			return this.globalemailid == other.globalemailid;
		}

		public System.Linq.Expressions.Expression<Func<globalemail, Boolean>> GetKeyComparer()
		{
			return other => this.globalemailid == other.globalemailid;
		}

		#endregion IKeyEquatable
	}
}
