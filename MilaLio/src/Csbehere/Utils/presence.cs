using System;
using System.Collections.Generic;
using System.Linq;
using MilaLio.Utils;

namespace Csbehere.Utils
{
    //rozdeleni navazujicich authorizaci do kontinualni presence v jedne mistnosti

    public class presence
    {
        public authforpresence startauthentication { set; get; }
        public authforpresence endauthentication { set; get; }
        public authforpresence[] allauthentications { set; get; } //vsechny authentications beze zmeny areaid, obsahuje i startauthentication a endauthentication
        public DateTime? from { set; get; }
        public DateTime? to { set; get; }
        public int personid { set; get; }
        public int? persondutyid { set; get; }
        public JalnoTro.activity activity { set; get; }
        /// <summary>
        /// Without an activity, a presence counts as full presence.
        /// </summary>
        public JalnoTro.PresenceMode presencemode { get { return activity?.presencemode ?? JalnoTro.PresenceMode.Full; } }
        public int? areaid { set; get; }
        public int? nextareaid { set; get; }
        public int[] innerauthenticationids { set; get; } //rozpoznane authentications uvnitr teto doby beze zmeny areaid, zakladni zdroj obsahu allauthentications

        /// <summary>
        /// Both bounds are inclusive, and a null bound is open on that side.
        /// </summary>
        public bool IsInInterval(DateTime time)
        {
            if (from != null && time < from)
                return false;
            if (to != null && time > to)
                return false;
            return true;
        }

        /// <summary>
        /// Splits at a time inside the interval; both halves share the same person, duty, activity
        /// and area.
        /// </summary>
        public (presence before, presence after) Divide(DateTime division)
        {
            if (from != null && division < from)
                throw new ArgumentException("division too early!");
            if (to != null && division > to)
                throw new ArgumentException("division too late!");
            // Only presences without recognised inner authentications can be split, because those
            // ids would not be shared out between the halves.
            if (innerauthenticationids != null)
                throw new InvalidOperationException("not possible with inner authentications!");
            return (
            new presence() //before
            {
                startauthentication = this.startauthentication,
                endauthentication = null,
                allauthentications = allauthentications.Where(a => a.requesttime <= division).ToArray(),
                from = this.from,
                to = division,
                personid = this.personid,
                persondutyid = this.persondutyid,
                activity = this.activity,
                areaid = this.areaid,
                nextareaid = areaid
            },
            new presence() //after
            {
                startauthentication = null,
                endauthentication = this.endauthentication,
                allauthentications = allauthentications.Where(a => a.requesttime >= division).ToArray(),
                from = division,
                to = this.to,
                personid = this.personid,
                persondutyid = this.persondutyid,
                activity = this.activity,
                areaid = this.areaid,
                nextareaid = this.nextareaid
            }
            );

        }
    }

    public class roundedpresence
    {
        public authforpresence startauthentication { set; get; }
        public authforpresence endauthentication { set; get; }
        public DateTime? from { set; get; }
        public DateTime? to { set; get; }
        public int personid { set; get; }
        public int? persondutyid { set; get; }
        public JalnoTro.activity activity { set; get; }
        public JalnoTro.PresenceMode presencemode { get { return activity?.presencemode ?? JalnoTro.PresenceMode.Full; } }
        public int? areaid { set; get; }
        public DateTime? roundedfrom { set; get; }
        public DateTime? roundedto { set; get; }
        public int? nextareaid { set; get; }
        public int[] innerauthenticationids { set; get; } //rozpoznane authentications uvnitr teto doby beze zmeny areaid

        public authforpresence[] allauthentications { set; get; }
    }

    public class roundedpresenceandpauses
    {
        public roundedpresence rp { get;  }
        public System.Collections.Generic.List<MilaLio.Data.PositiveInterval> pauses { get;  }
        public roundedpresenceandpauses(roundedpresence arp, System.Collections.Generic.List<MilaLio.Data.PositiveInterval> apauses)
        {
            rp = arp;
            pauses = apauses;
        }
    }

    public class onepresence
    {
        public DateTime? from;
        public DateTime? to;
        //pro zaznamenani co bylo na vstupu a vystupu presence
        public DateTime? rawfrom;
        public DateTime? rawto;

        public JalnoTro.activity activity;
        public string name;
        public string description;
        public int? vacationid;
        public int? holidayid;
        public string note;
        public int? areaid;

        public System.Collections.Generic.List<JalnoTro.worktimechange> WorktimeChangesWithoutAuthorization;
        public JalnoTro.vacation VacationWithoutAuthorization;

        public System.Collections.Generic.List<System.Nullable<int> > authorizedby;

        //pocet stravenek
        public int? mealtickets;

        /// <summary>
        /// An open end counts up to the current time; a negative length (end before start) becomes
        /// zero.
        /// </summary>
        public TimeSpan getlength(DateTime startdatefornull)
        {
            return Lantavex.Base.GenericMinMax.Max(TimeSpan.Zero, (to ?? DateTime.Now) - (from ?? startdatefornull));
        }

        public TimeSpan getlength(DateTime startdatefornull, DateTime enddatefornull)
        {
            return Lantavex.Base.GenericMinMax.Max(TimeSpan.Zero, (to ?? enddatefornull) - (from ?? startdatefornull));
        }

        /// <summary>
        /// Throws if WorktimeChangesWithoutAuthorization is null, so that list must be set even
        /// when it is empty.
        /// </summary>
        public bool authorizationmissing { get { return WorktimeChangesWithoutAuthorization.Any() || VacationWithoutAuthorization!=null; } }

        public string TimeDescription()
        {
            if (from != null)
            {
                if (to != null)
                {
                    // An interval exactly one day long from its start shows as that date alone.
                    if (to.Value == from.Value.AddDays(1))
                        return from.Value.ToString("d");
                    else
                        return from.Value.ToString() + " - " + to.Value.ToString();
                }
                return from.Value.ToString() + " - ?";
            }
            else
            {
                if (to != null)
                    return "? - " + to.Value.ToString();
                else
                    return "Neomezeno";
            }
        }

        public override string ToString()
        {
            return TimeDescription();
        }


    }

    //pridani informace o strave
    public static class mealticketcomputations
    {
        /// <summary>
        /// Every presence needs a start, because from.Value throws on null; an open end counts up
        /// to the current time.
        /// </summary>
        static void computemealtickets(this IEnumerable<onepresence> presence, decimal mealtickersafterhours)
        {
            var requiredduration = TimeSpan.FromHours((double)mealtickersafterhours);
            var dur = TimeSpan.Zero;
            var currentday = DateTime.MinValue;
            // Time outside is added up within one calendar day of the start, and leftover time
            // carries to later presences that same day. Each voucher goes to the presence where
            // the total crosses the threshold.
            foreach (var p in presence.OrderBy(p => p.from.Value))
            {
                var start = p.from.Value;
                var end = p.to ?? DateTime.Now;

                // A presence that runs past midnight stays with its starting day, so its hours
                // after midnight never start a new day's count.
                if (start.Date > currentday)
                {
                    //novy den
                    dur = TimeSpan.Zero;
                    currentday = start.Date;
                }

                // Presences that are not outside always get 0, and so do outside presences that
                // fall below the threshold.
                p.mealtickets = 0;
                if (p.activity?.presencemode == JalnoTro.PresenceMode.Outside)
                {
                    dur += (end - start);
                    // Example with a 6-hour threshold: stays of 4 h and then 9 h on the same day
                    // give 0 and then 2 vouchers (13 h total, 1 h left over). A zero threshold
                    // gives no vouchers.
                    while (requiredduration > TimeSpan.Zero && dur >= requiredduration)
                    {
                        p.mealtickets = (p.mealtickets ?? 0) + 1;
                        dur = dur.Subtract(requiredduration);
                    }
                }
            }
        }

        static void setnomealtickets(this IEnumerable<onepresence> presence)
        {
            foreach (var p in presence)
            {
                p.mealtickets = 0;
            }
        }

        /// <summary>
        /// A null threshold means the person gets no meal vouchers, so every presence is set to 0
        /// instead of being left null.
        /// </summary>
        public static void fillmealtickes(this IEnumerable<onepresence> presence, decimal? mealtickersafterhours)
        {
            if (mealtickersafterhours == null)
                presence.setnomealtickets();
            else
                presence.computemealtickets(mealtickersafterhours.Value);
        }

    }

    public class combinedpresences
    {
        public int personid;
        public int? persondutyid;
        public IEnumerable<onepresence> presence;  
    }

    //obohacene o mzdu
    public class enrichedcombinedpresence
    {
        public int? persondutyid;
        public JalnoTro.person person;
        public JalnoTro.ReportingType reportingtype;
        public decimal? dayhours;
        public decimal? hourlywage;
        public decimal? fixedwage;
        public decimal? mealticketsafterhours;
        public IEnumerable<onepresence> presence;

        public bool containsunauthorized()
        {
            // True when any presence has unapproved worktime changes or an unapproved vacation.
            return presence.Any(op => op.authorizationmissing);
        }

        public IEnumerable<onepresence> GetUnauthorized()
        {
            return presence.Where(op => op.authorizationmissing);
        }
    }

}
