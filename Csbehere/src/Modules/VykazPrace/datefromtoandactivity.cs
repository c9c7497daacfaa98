/*
 * Holds one dated activity entry with optional from and to times, a length or an explicit day
 * count, a description and a meal ticket count. Both flags are false when no activity is set and
 * otherwise come from the activity's presence mode.
 */
using JalnoTro;
using System;

namespace Csbehere.Modules.VykazPrace
{
    class datefromtoandactivity /* pro alternativni integraci bez pouziti holidaypropertyformatted */
    {
        public DateTime date { get; set; }
        public DateTime? from { get; set; }
        public DateTime? to { get; set; }
        public activity activity { get; set; }
        public TimeSpan? length { get; set; }
        public decimal? days { get; set; }
        public string descr { get; set; }
        public int mealtickets { get; set; }
        public bool tobereported
        {
            get
            {
                return (this.activity != null) && activity.presencemode.ToBeProcessed();
            }
        }
        public bool tobeincluded
        {
            get
            {
                return (this.activity != null) && activity.presencemode.ToBeIncluded();
            }
        }

        /// <summary>
        /// An explicit days value always wins; otherwise length hours are divided by dayhours, so 4
        /// h at 8 h per day gives 0.5. The result is null when neither is available or dayhours is
        /// zero or negative, which also avoids dividing by zero.
        /// </summary>
        public decimal? daycount(decimal? dayhours)
        {
            if (this.days.HasValue)
                return this.days;
            if (dayhours.HasValue && dayhours.Value>0 && this.length.HasValue)
                return (decimal)this.length.Value.TotalHours / dayhours.Value;
            return null;
        }
    }
}
