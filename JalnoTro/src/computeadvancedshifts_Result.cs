/*
 * Carries one computed shift entry tied to an advanced schedule: an advancedscheduleid, a shift id
 * and a week schedule id, a nullable date, a decimal hours figure, four nullable min/max bounds
 * for start and end, and a nullable standard start. Every setter routes through the inherited
 * SetProperty, passing the property's name as a literal string, and the type holds no logic of its
 * own. Its members are those of computeshiftinstances_Result with advancedscheduleid added in
 * front.
 */
using JalnoTro;
using Lantavex.Base;
using Lantavex.Entity;
using System;

namespace JalnoTro
{
    public class computeadvancedshifts_Result : BaseModel
    {
        /// <summary>
        /// Non-nullable like shiftid and weekscheduleid, so an unset value reads as 0 rather than
        /// null.
        /// </summary>
        private int _advancedscheduleid;
        private int _shiftid;
        /// <summary>
        /// Nullable, so an entry may carry no date; readers must check HasValue before using Value.
        /// </summary>
        private DateTime? _date;
        private int _weekscheduleid;
        private decimal _hours;
        /// <summary>
        /// The four min/max fields below are independent nullable values; nothing here checks that
        /// a min lies before its max or that a from lies before a to.
        /// </summary>
        private DateTime? _mindatetimefrom;
        private DateTime? _maxdatetimefrom;
        private DateTime? _mindatetimeto;
        private DateTime? _maxdatetimeto;
        private DateTime? _standarddatetimefrom;
        public int advancedscheduleid
        {
            get
            {
                return _advancedscheduleid;
            }
            set
            {
                // The third argument is a string literal, so renaming the property does not update
                // it; it has to be kept equal to the property name by hand.
                SetProperty(ref _advancedscheduleid, value, "advancedscheduleid");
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
