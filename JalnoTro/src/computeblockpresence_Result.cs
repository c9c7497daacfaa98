/*
 * Holds one computed presence block for a person and duty: a date and a time range, an activity,
 * nullable hours and day count, a name, and optional vacation, holiday and entitykeypart ids. The
 * properties only store values through the inherited SetProperty; GetDescription is the one piece
 * of logic and turns date and daycount into a short label, adding HTML markup when the day count
 * is not exactly one.
 */
using JalnoTro;
using Lantavex.Base;
using Lantavex.Entity;
using System;

namespace JalnoTro
{
    public class computeblockpresence_Result : BaseModel
    {
        private int _personid;
        private int _persondutyid;
        private DateTime? _date;
        private DateTime? _datetimefrom;
        private DateTime? _datetimeto;
        private int _activityid;
        /// <summary>
        /// hours and daycount are nullable decimals; daycount alone decides which label
        /// GetDescription returns.
        /// </summary>
        private decimal? _hours;
        private decimal? _daycount;
        private string _name;
        private int? _vacationid;
        private int? _holidayid;
        private int? _entitykeypart;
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

        public DateTime? datetimefrom
        {
            get
            {
                return _datetimefrom;
            }
            set
            {
                SetProperty(ref _datetimefrom, value, "datetimefrom");
            }
        }

        public DateTime? datetimeto
        {
            get
            {
                return _datetimeto;
            }
            set
            {
                SetProperty(ref _datetimeto, value, "datetimeto");
            }
        }

        public int activityid
        {
            get
            {
                return _activityid;
            }
            set
            {
                SetProperty(ref _activityid, value, "activityid");
            }
        }

        public decimal? hours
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

        public decimal? daycount
        {
            get
            {
                return _daycount;
            }
            set
            {
                SetProperty(ref _daycount, value, "daycount");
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
                SetProperty(ref _name, value, "name");
            }
        }

        public int? vacationid
        {
            get
            {
                return _vacationid;
            }
            set
            {
                SetProperty(ref _vacationid, value, "vacationid");
            }
        }

        public int? holidayid
        {
            get
            {
                return _holidayid;
            }
            set
            {
                SetProperty(ref _holidayid, value, "holidayid");
            }
        }

        public int? entitykeypart
        {
            get
            {
                return _entitykeypart;
            }
            set
            {
                SetProperty(ref _entitykeypart, value, "entitykeypart");
            }
        }

        /// <summary>
        /// Requires date to be set: date.Value throws InvalidOperationException when it is null.
        /// The format d.M. prints day and month without leading zeros, each followed by a literal
        /// dot.
        /// </summary>
        public string GetDescription()
        {
            // Compares the nullable decimal with 1; a null daycount makes the comparison false and
            // falls to the else branch, as does any value other than exactly 1. Example: date 5
            // March with daycount 1 gives 5.3., with daycount 0.5 gives <b><i>5.3. ½</i></b>.
            if (daycount == 1m)
            {
                return date.Value.ToString("d.M.");
            }
            else
            {
                // The result carries raw bold and italic tags, so it renders as markup only where
                // it is output without HTML encoding.
                return "<b><i>" + date.Value.ToString("d.M.") + " ½</i></b>";
            }
        }
    }
}
