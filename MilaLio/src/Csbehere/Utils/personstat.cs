/*
 * Holds one person's time statistics for a date range, with summed presence, summed duty and
 * per-activity totals, plus editable month start and end balances in minutes. Setting startminutes
 * recalculates endminutes from the balance when the end is editable. Setting a correction instead
 * moves endminutes away from that calculated value. The editability flags depend on the range
 * being exactly one calendar month and on the neighbouring month records. Save then creates,
 * updates or removes that month's record on the given context, without committing it.
 */
using Lantavex.Base;
using JalnoTro;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Csbehere.Utils
{
    public class personstat : VMBase
    {
        public DateTime startdate { get; set; } //1. date of the month
        /// <summary>
        /// Exclusive end of the range; a whole month has this equal to startdate.AddMonths(1).
        /// </summary>
        public DateTime enddateplus1 { get; set; }

        public personduty personduty { get; set; }

        /// <summary>
        /// This flag and hassomenextworksum decide whether the start and end balances may be
        /// edited.
        /// </summary>
        public bool hassomepreviousworksum { get; set; }
        public persondutymonthworksum prevworksum { get; set; }
        public persondutymonthworksum worksum { get; set; }
        public persondutymonthworksum nextworksum { get; set; }
        public bool hassomenextworksum { get; set; }

        public person person { get; set; }

        private int? _startminutes;
        private int? _endminutes;

        public TimeSpan presencesum { get; set; }
        public TimeSpan dutysum { get; set; }
        /// <summary>
        /// Positive when presence exceeds duty, e.g. 170h presence minus 168h duty gives 2h.
        /// </summary>
        public TimeSpan balance { get { return presencesum - dutysum; } }
        public NullingDictionary<int, TimeSpan> activitysums { get; set; }
        public NullingDictionary<int, double> activitydaycounts { get; set; }
        public DefaultingDictionary<int, string> activitydays { get;set; }
        public bool containsunauthorized { get; set; }

        public double? odpracovanodni { get; set; }
        public double? odpracovanohodin { get; set; }
        public double? prescasdni { get; set; }
        public double? wage { get; set; }

        public int? startminutes
        {
            get
            {
                return _startminutes;
            }
            set
            {
                _startminutes = value;

                // Only a known start can give a computed end, and an end that is locked keeps its
                // stored value.
                if (startminutes.HasValue && caneditendminutes)
                {
                    //recompute
                    endminutes = computedendminutes;
                    RaisePropertyChanged(nameof(endminutes));
                }

                RaisePropertyChanged(nameof(startminutes));
                RaisePropertyChanged(nameof(saldocorrection_minutes));
                RaisePropertyChanged(nameof(saldocorrection_ts));

            }
        }

        /// <summary>
        /// Example: start 120, presence 9600 min, duty 10080 min gives floor(120 + 9600 - 10080) =
        /// -360.
        /// </summary>
        public int? computedendminutes
        {
            get
            {
                if (startminutes.HasValue)
                    return (int)Math.Floor(startminutes.Value + presencesum.TotalMinutes - dutysum.TotalMinutes);
                else
                    return null;
            }
        }
        public int? endminutes
        {
            get
            {
                return _endminutes;
            }
            set
            {
                _endminutes = value;
                RaisePropertyChanged(nameof(endminutes));
                RaisePropertyChanged(nameof(saldocorrection_minutes));
                RaisePropertyChanged(nameof(saldocorrection_ts));
            }
        }

        public int? saldocorrection_minutes
        {
            get
            {
                // When startminutes has a value, computedendminutes has one too, so .Value cannot
                // fail here.
                if (endminutes.HasValue && startminutes.HasValue)
                    return endminutes.Value - computedendminutes.Value;
                else
                    return null;
            }
            // Writes the backing field directly, so it raises the endminutes notification itself;
            // with no start, the end is cleared whatever value is given.
            set
            {
                //forced set
                if (startminutes.HasValue && value.HasValue)
                    _endminutes = computedendminutes.Value + value.Value;
                else
                    _endminutes = null;

                RaisePropertyChanged(nameof(saldocorrection_minutes));
                RaisePropertyChanged(nameof(saldocorrection_ts));
                RaisePropertyChanged(nameof(endminutes));
            }
        }

        public TimeSpan? saldocorrection_ts
        {
            get
            {
                var s = saldocorrection_minutes;
                if (s.HasValue)
                    return TimeSpan.FromMinutes(s.Value);
                else
                    return null;
            }
            set
            {
                // The int cast truncates toward zero, so 90.5 minutes becomes 90 and -1.5 becomes
                // -1.
                if (value.HasValue)
                    saldocorrection_minutes = (int)value.Value.TotalMinutes;
                else
                    saldocorrection_minutes = null;
            }
        }

        private bool isonewholemonth
        {
            get
            {
                //the only moment start/end can be set:
                if (startdate.Day == 1)
                {
                    return enddateplus1 == startdate.AddMonths(1);
                }
                return false;
            }
        }

        public bool caneditstartminutes
        {
            get
            {
                // A stored earlier month fixes the start, so it can only be typed when none
                // exists.
                return isonewholemonth && (!hassomepreviousworksum);
            }
        }

        public bool caneditendminutes
        {
            get
            {
                // The end stays locked while a later month record exists or the range has not yet
                // finished.
                return   isonewholemonth && ((!hassomenextworksum) && (enddateplus1 <= DateTime.Now));
            }
        }

        public bool starthoursconflict
        {
            get
            {
                if (worksum != null && prevworksum != null)
                {
                    // Flags a start that does not carry on from the previous month's stored end.
                    return worksum.monthstartminutes != prevworksum.monthendminutes;
                }
                return false;
            }
        }

        public string note { get; set; }

        public void Save(CsbehereDbContext dbctx)
        {
            if (!isonewholemonth)
                throw new InvalidOperationException("cannot save, is not one whole month!");

            // Reloads the duty through the given context, so changes are tracked by that context
            // rather than on the bound personduty.
            var pd = dbctx.personduties.Single(pd1 => pd1.persondutyid == personduty.persondutyid);
            // Month records are keyed by their first day, which isonewholemonth guarantees
            // startdate is.
            var worksum = pd.persondutymonthworksums.SingleOrDefault(pdmws => pdmws.month == startdate);
            if (startminutes.HasValue)
            {
                if (worksum == null)
                {
                    //EF can handle this that way:
                    worksum = new persondutymonthworksum { personduty = pd, month = startdate };
                    pd.persondutymonthworksums.Add(worksum);
                }

                worksum.monthstartminutes = (int)startminutes.Value;
                worksum.monthendminutes = endminutes;
                worksum.note = note;
            }
            else
            {
                if (endminutes.HasValue)
                {
                    // A lone end balance is only accepted when a following month record exists;
                    // any existing record for this month is then removed.
                    if (nextworksum == null) throw new InvalidOperationException("startminutes null, endminutes not null, no next month - not savable");
                    if (worksum != null)
                    {
                        dbctx.persondutymonthworksums.Remove(worksum);
                    }
                }
                else
                {
                    // With neither balance set, any stored record for the month is deleted.
                    if (worksum != null)
                    {
                        dbctx.persondutymonthworksums.Remove(worksum);
                    }
                }

            }
        }
    }
}
