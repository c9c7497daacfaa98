/*
 * Entity that ties a string key, globalteamid, to a team through the teamid foreign key and the
 * team navigation. Each setter passes its value and property name to the base class SetProperty
 * and touches only its own field, so this class does not keep teamid and team in sync.
 */
using System;
using Lantavex.Base;
using Lantavex.Entity;

namespace JalnoTro
{
	public class globalteam : BaseModel, IKeyEquatable<globalteam>, IComparableByKey<globalteam>
	{
		private string _globalteamid;
		private int _teamid;
		private team _team;

		#region Properties and navigation properties

		public string globalteamid
		{
			get
			{
				return _globalteamid;
			}
			set
			{
				this.SetProperty(ref _globalteamid, value, "globalteamid");
			}
		}

		public int teamid
		{
			get
			{
				return _teamid;
			}
			set
			{
				this.SetProperty(ref _teamid, value, "teamid");
			}
		}

		public virtual team team
		{
			get
			{
				return _team;
			}
			set
			{
				this.SetProperty(ref _team, value, "team");
			}
		}

		#endregion Properties and navigation properties

		#region IKeyEquatable

		/// <summary>
		/// Only globalteamid counts; teamid is not part of the key.
		/// </summary>
		public bool KeyEquals(globalteam other)
		{
			return this.globalteamid == other.globalteamid;
		}

		public System.Linq.Expressions.Expression<Func<globalteam, Boolean>> GetKeyComparer()
		{
			return other => this.globalteamid == other.globalteamid;
		}

		#endregion IKeyEquatable
	}
}
