/*
 * Holds one computed shift instance: a shift id, a nullable date, a week schedule id, decimal
 * hours, four nullable min/max bounds for start and end, and a nullable standard start. The same
 * fields reappear in computeadvancedshifts_Result and computepersonshifts_Result alongside extra
 * ids; this type carries only the shift columns, and every setter forwards to the inherited
 * SetProperty.
 */
using JalnoTro;
using Lantavex.Base;
using Lantavex.Entity;
using System;

namespace JalnoTro
{
    public class computeshiftinstances_Result : BaseModel
    {
        private int _shiftid;
        private DateTime? _date;
        private int _weekscheduleid;
        /// <summary>
        /// Decimal keeps fractional hours exact, e.g. 7.5 stays 7.5 with no binary rounding; it is
        /// non-nullable, so an unset instance holds 0.
        /// </summary>
        private decimal _hours;
        /// <summary>
        /// The bounds are separate nullable values with no ordering enforced between min and max or
        /// between from and to.
        /// </summary>
        private DateTime? _mindatetimefrom;
        private DateTime? _maxdatetimefrom;
        private DateTime? _mindatetimeto;
        private DateTime? _maxdatetimeto;
        private DateTime? _standarddatetimefrom;
        public int shiftid
        {
            get
            {
                return _shiftid;
            }
            set
            {
                // The name passed is a string literal and must be kept equal to the property name
                // by hand.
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
