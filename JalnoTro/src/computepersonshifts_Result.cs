/*
 * Holds one computed shift entry for a person: shift and week schedule ids, a nullable date,
 * decimal hours, four nullable min/max start and end bounds, a nullable standard start, and the
 * person and duty ids. It carries the same shift columns as computeshiftinstances_Result, with
 * persondutyid and personid added after maxdatetimeto, and adds no behaviour beyond the inherited
 * SetProperty call in each setter.
 */
using JalnoTro;
using Lantavex.Base;
using Lantavex.Entity;
using System;

namespace JalnoTro
{
    public class computepersonshifts_Result : BaseModel
    {
        private int _shiftid;
        private DateTime? _date;
        private int _weekscheduleid;
        /// <summary>
        /// Non-nullable decimal, so an unset entry reports 0 hours rather than null, unlike the
        /// nullable date and bounds.
        /// </summary>
        private decimal _hours;
        /// <summary>
        /// The four bounds are separate nullable values; no ordering between min and max, or
        /// between from and to, is enforced here.
        /// </summary>
        private DateTime? _mindatetimefrom;
        private DateTime? _maxdatetimefrom;
        private DateTime? _mindatetimeto;
        private DateTime? _maxdatetimeto;
        /// <summary>
        /// persondutyid and personid are non-nullable ints here, while
        /// computeauthentications_Result keeps its person and duty ids nullable, so an unset id
        /// reads as 0.
        /// </summary>
        private int _persondutyid;
        private int _personid;
        private DateTime? _standarddatetimefrom;
        public int shiftid
        {
            get
            {
                return _shiftid;
            }
            set
            {
                // The name passed is a string literal and does not follow a rename of the
                // property.
                SetProperty(ref _shiftid, value, "shiftid");
            }
        }

        public DateTime? date
        {
            get
            {
                return _date;
            }
            set
            {
                SetProperty(ref _date, value, "date");
            }
        }

        public int weekscheduleid
        {
            get
            {
                return _weekscheduleid;
            }
            set
            {
                SetProperty(ref _weekscheduleid, value, "weekscheduleid");
            }
        }

        public decimal hours
        {
            get
            {
                return _hours;
            }
            set
            {
                SetProperty(ref _hours, value, "hours");
            }
        }

        public DateTime? mindatetimefrom
        {
            get
            {
                return _mindatetimefrom;
            }
            set
            {
                SetProperty(ref _mindatetimefrom, value, "mindatetimefrom");
            }
        }

        public DateTime? maxdatetimefrom
        {
            get
            {
                return _maxdatetimefrom;
            }
            set
            {
                SetProperty(ref _maxdatetimefrom, value, "maxdatetimefrom");
            }
        }

        public DateTime? mindatetimeto
        {
            get
            {
                return _mindatetimeto;
            }
            set
            {
                SetProperty(ref _mindatetimeto, value, "mindatetimeto");
            }
        }

        public DateTime? maxdatetimeto
        {
            get
            {
                return _maxdatetimeto;
            }
            set
            {
                SetProperty(ref _maxdatetimeto, value, "maxdatetimeto");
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
                SetProperty(ref _persondutyid, value, "persondutyid");
            }
        }

        public int personid
        {
            get
            {
                return _personid;
            }
            set
            {
                SetProperty(ref _personid, value, "personid");
            }
        }

        public DateTime? standarddatetimefrom
        {
            get
            {
                return _standarddatetimefrom;
            }
            set
            {
                SetProperty(ref _standarddatetimefrom, value, "standarddatetimefrom");
            }
        }
    }
}
