/*
 * Holds one record made of scalar ids, a request time and an AuthType, plus navigation references
 * to a terminal button, device, person, activity and area, with every setter routed through
 * BaseModel.SetProperty. Its key is the triple of authenticationid, requesttime and authtype, so
 * two records that share an id but differ in time or type are distinct. KeyEquals applies that
 * test to a loaded object, and GetKeyComparer returns the same test as an expression tree, so both
 * must change together.
 */
using System;
using Lantavex.Base;
using Lantavex.Entity;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

namespace JalnoTro
{
	public class effauthentication : BaseModel, IKeyEquatable<effauthentication>, IComparableByKey<effauthentication>
	{
		private int _authenticationid;
		private int? _personid;
		private int? _persondutyid;
		private DateTime _requesttime;
		private int? _activityid;
		private int? _toareaid;
		private int? _authenticationexportid;
		private int? _authentdeviceid;
		private int? _terminalbuttonid;
		private AuthType _authtype;
		private terminal_buttons _terminal_buttons;
		private authentdevice _authentdevice;
		private person _person;
		private activity _activity;
		private area _area;

		public int authenticationid {
			get { return _authenticationid; }
			set { SetProperty(ref _authenticationid, value); }
		}

		public int? personid {
			get { return _personid; }
			set { SetProperty(ref _personid, value); }
		}

		public int? persondutyid {
			get { return _persondutyid; }
			set { SetProperty(ref _persondutyid, value); }
		}

		public DateTime requesttime {
			get { return _requesttime; }
			set { SetProperty(ref _requesttime, value); }
		}

		public int? activityid {
			get { return _activityid; }
			set { SetProperty(ref _activityid, value); }
		}

		public int? toareaid {
			get { return _toareaid; }
			set { SetProperty(ref _toareaid, value); }
		}

		public int? authenticationexportid {
			get { return _authenticationexportid; }
			set { SetProperty(ref _authenticationexportid, value); }
		}

		public int? authentdeviceid {
			get { return _authentdeviceid; }
			set { SetProperty(ref _authentdeviceid, value); }
		}

		public int? terminalbuttonid {
			get { return _terminalbuttonid; }
			set { SetProperty(ref _terminalbuttonid, value); }
		}

		/// <summary>
		/// authtype is part of the key, so changing it on a loaded record changes which records it
		/// key-matches.
		/// </summary>
		public AuthType authtype {
			get { return _authtype; }
			set { SetProperty(ref _authtype, value); }
		}

		public virtual terminal_buttons terminal_buttons {
			get { return _terminal_buttons; }
			set { SetProperty(ref _terminal_buttons, value); }
		}

		public virtual authentdevice authentdevice {
			get { return _authentdevice; }
			set { SetProperty(ref _authentdevice, value); }
		}

		public virtual person person {
			get { return _person; }
			set { SetProperty(ref _person, value); }
		}

		public virtual activity activity {
			get { return _activity; }
			set { SetProperty(ref _activity, value); }
		}

		public virtual area area {
			get { return _area; }
			set { SetProperty(ref _area, value); }
		}

		/// <see cref="IKeyEquatable{T}.KeyEquals"/>
		public bool KeyEquals(effauthentication other)
		{
			// other must not be null because it is dereferenced directly. Example: two records
			// with id 5 and equal times, one SW_Mobile and one SW_WWW, are not key-equal.
			return authenticationid == other.authenticationid && requesttime == other.requesttime && authtype == other.authtype;
		}

		public Expression<Func<effauthentication, bool>> GetKeyComparer()
		{
			// The lambda captures this, so it compares this object's property values at the moment
			// the expression is compiled or evaluated, not at the moment it was built.
			return other => (authenticationid == other.authenticationid && requesttime == other.requesttime && authtype == other.authtype);
		}
	}
}
