/*
 * Plain row of person, person duty and shift ids with an optional shift date. Unlike the entities
 * around it, it implements no key interfaces, so it has no KeyEquals or GetKeyComparer. Its
 * setters still go through the base class SetProperty.
 */
using System;
using Lantavex.Base;

namespace JalnoTro
{
	public class missingpeople_shiftbegin_bytime_Result : BaseModel
	{
		private int _personid;
		private int _persondutyid;
		private int _shiftid;
		private Nullable<System.DateTime> _shiftdate;

		#region Properties and navigation properties

		public int personid
		{
			get
			{
				return _personid;
			}
			set
			{
				this.SetProperty(ref _personid, value, "personid");
			}
		}

		public int persondutyid
		{
			get
			{
				return _persondutyid;
			}
			set
			{
				this.SetProperty(ref _persondutyid, value, "persondutyid");
			}
		}

		public int shiftid
		{
			get
			{
				return _shiftid;
			}
			set
			{
				this.SetProperty(ref _shiftid, value, "shiftid");
			}
		}

		/// <summary>
		/// This field is nullable, so a row can come without a date.
		/// </summary>
		public Nullable<System.DateTime> shiftdate
		{
			get
			{
				return _shiftdate;
			}
			set
			{
				this.SetProperty(ref _shiftdate, value, "shiftdate");
			}
		}

		#endregion Properties and navigation properties
	}
}
