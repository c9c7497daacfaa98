/*
 * Entity models for a person's duty (working hours, wage terms, reporting type, meal-ticket
 * threshold), the dated schedule assignments under it, and duty templates that carry the same
 * terms with a single schedule. A personduty owns a collection of persondutyschedule rows; the one
 * in force is the latest whose start date is not after today, and all their names can be shown
 * joined. AssignBaseData fills a duty from another duty and rebuilds its schedules as fresh rows.
 * Every stored property is written through SetProperty of BaseModel. Each class compares by key
 * both directly and through an expression predicate that matches other rows with the same key.
 */
using Lantavex.Entity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Runtime.CompilerServices;

namespace JalnoTro
{
    public class personduty : BaseModel, IKeyEquatable<personduty>, Lantavex.Base.IComparableByKey<personduty>
    {
        /// <summary>
        /// String.Join treats a null element as empty, so a schedule with neither week nor advanced
        /// schedule leaves a gap such as "A, , B"; no schedules gives an empty string.
        /// </summary>
        public string schedulenames => String.Join(", ", persondutyschedules.Select(pds => pds.schedulename));

        /// <summary>
        /// Recomputed on every read against the clock. Schedules starting in the future are skipped
        /// and null is returned when none has started. With one schedule that started 30 days ago
        /// and one starting next week, the 30-day-old one is returned. OrderByDescending is stable,
        /// so when two schedules share the same start date the one earlier in the collection wins.
        /// </summary>
        public persondutyschedule currentschedule
            => persondutyschedules.Where(pds => pds.fromdate <= DateTime.Now.Date).OrderByDescending(pds => pds.fromdate).FirstOrDefault();
        /// <summary>
        /// The collection is replaced, not merged, and each schedule is a new object that gets only
        /// its start date and the two schedule references, so persondutyid stays 0 on the copies.
        /// Keys, personid, person, vacations, authentications and month work sums are not copied;
        /// the template reference is copied but persondutytemplateid is not. The empty name passed
        /// at the end means, by INotifyPropertyChanged convention, that all properties changed.
        /// </summary>
        public void AssignBaseData(personduty src)
        {
            persondutyschedules = new ObservableCollection<persondutyschedule>(src.persondutyschedules.Select(pds => new persondutyschedule()
            {
                fromdate = pds.fromdate,
                advancedschedule = pds.advancedschedule,
                weekschedule = pds.weekschedule,
            }
            ));
            dayhours = src.dayhours;
            fromdate = src.fromdate;
            hourlywage = src.hourlywage;
            name = src.name;
            todate = src.todate;
            weekhours = src.weekhours;
            reportingtype = src.reportingtype;
            fixedwage = src.fixedwage;
            persondutytemplate = src.persondutytemplate;
            mealticketafterhours = src.mealticketafterhours;
            OnPropertyChanged("");
        }

        /// <summary>
        /// The new row starts today and has no schedule attached. Because its start date is today
        /// it becomes currentschedule, unless another schedule also starting today comes earlier in
        /// the collection, which is why currentschedule is announced as changed.
        /// </summary>
        public persondutyschedule AddNewSchedule(DateTime today)
        {
            var schedule = new persondutyschedule() { fromdate = DateTime.Today };
            persondutyschedules.Add(schedule);
            RaisePropertyChanged(nameof(currentschedule));
            return schedule;
        }

        /// <summary>
        /// Starting with empty collections keeps schedulenames, currentschedule and AddNewSchedule
        /// from reading a null collection on a newly created duty.
        /// </summary>
        public personduty()
        {
            persondutyschedules = new ObservableCollection<persondutyschedule>();
            vacations = new ObservableCollection<vacation>();
            authentications = new ObservableCollection<authentication>();
            persondutymonthworksums = new ObservableCollection<persondutymonthworksum>();
        }
        private int _persondutyid;
        public int persondutyid { get => _persondutyid; set => SetProperty(ref _persondutyid, value); }
        private int _personid;
        public int personid { get => _personid; set => SetProperty(ref _personid, value); }
        private string _name;
        public string name { get => _name; set => SetProperty(ref _name, value); }
        private decimal _weekhours;
        public decimal weekhours { get => _weekhours; set => SetProperty(ref _weekhours, value); }
        private decimal? _dayhours;
        public decimal? dayhours { get => _dayhours; set => SetProperty(ref _dayhours, value); }
        private decimal? _hourlywage;
        public decimal? hourlywage { get => _hourlywage; set => SetProperty(ref _hourlywage, value); }
        private DateTime _fromdate;
        public DateTime fromdate { get => _fromdate; set => SetProperty(ref _fromdate, value); }
        private DateTime? _todate;
        public DateTime? todate { get => _todate; set => SetProperty(ref _todate, value); }
        private ReportingType _reportingtype;
        public ReportingType reportingtype { get => _reportingtype; set => SetProperty(ref _reportingtype, value); }
        private decimal? _fixedwage;
        public decimal? fixedwage { get => _fixedwage; set => SetProperty(ref _fixedwage, value); }
        private int? _persondutytemplateid;
        public int? persondutytemplateid { get => _persondutytemplateid; set => SetProperty(ref _persondutytemplateid, value); }
        private decimal? _mealticketafterhours;
        public decimal? mealticketafterhours { get => _mealticketafterhours; set => SetProperty(ref _mealticketafterhours, value); }
        private person _person;
        public virtual person person { get => _person; set => SetProperty(ref _person, value); }
        private ICollection<persondutyschedule> _persondutyschedules;
        public virtual ICollection<persondutyschedule> persondutyschedules { get => _persondutyschedules; set => SetProperty(ref _persondutyschedules, value); }
        private ICollection<vacation> _vacations;
        public virtual ICollection<vacation> vacations { get => _vacations; set => SetProperty(ref _vacations, value); }
        private ICollection<authentication> _authentications;
        public virtual ICollection<authentication> authentications { get => _authentications; set => SetProperty(ref _authentications, value); }
        private persondutytemplate _persondutytemplate;
        public virtual persondutytemplate persondutytemplate { get => _persondutytemplate; set => SetProperty(ref _persondutytemplate, value); }
        private ICollection<persondutymonthworksum> _persondutymonthworksums;
        public virtual ICollection<persondutymonthworksum> persondutymonthworksums { get => _persondutymonthworksums; set => SetProperty(ref _persondutymonthworksums, value); }
        /// <summary>
        /// Only the database id counts, so two unsaved duties (both id 0) compare equal.
        /// </summary>
        public bool KeyEquals(personduty other) => persondutyid == other.persondutyid;
        /// <summary>
        /// The expression captures this instance's id and can serve as a query predicate that finds
        /// the stored row with the same key.
        /// </summary>
        public System.Linq.Expressions.Expression<Func<personduty, bool>> GetKeyComparer() => other => persondutyid == other.persondutyid;
    }

    /// <summary>
    /// One dated assignment of a week or advanced schedule to a duty, keyed by the duty id together
    /// with its start date.
    /// </summary>
    public class persondutyschedule : BaseModel, IKeyEquatable<persondutyschedule>, Lantavex.Base.IComparableByKey<persondutyschedule>
    {
        public persondutyschedule()
        {
            // Date only, midnight, so a new row counts as current in personduty.currentschedule
            // immediately.
            fromdate = DateTime.Now.Date;
        }

        public string schedulename
        {
            get
            {
                // The week schedule wins when both are set; null when neither is.
                if (weekschedule != null)
                    return weekschedule.name;
                if (advancedschedule != null)
                    return advancedschedule.name;
                return null;
            }
        }

        /// <summary>
        /// Each read builds a new wrapper, so changing the returned object alters nothing until it
        /// is assigned back. The setter writes both references, so a value with only week filled
        /// clears any advanced schedule.
        /// </summary>
        public WeekOrAdvancedSchedule WeekOrAdvanced
        {
            get { return new WeekOrAdvancedSchedule() { week = weekschedule, advanced = advancedschedule }; }
            set
            {
                weekschedule = value.week;
                advancedschedule = value.advanced;

            }
        }

        /// <summary>
        /// schedulename has no stored field, so its change is announced here whenever either
        /// schedule reference changes. Setting only weekscheduleid or advancedscheduleid does not
        /// trigger it.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(weekschedule) || propertyName == nameof(advancedschedule))
                RaisePropertyChanged(nameof(schedulename));
        }
        private int _persondutyid;
        public int persondutyid { get => _persondutyid; set => SetProperty(ref _persondutyid, value); }
        private DateTime _fromdate;
        public DateTime fromdate { get => _fromdate; set => SetProperty(ref _fromdate, value); }
        private int? _weekscheduleid;
        public int? weekscheduleid { get => _weekscheduleid; set => SetProperty(ref _weekscheduleid, value); }
        private int? _advancedscheduleid;
        public int? advancedscheduleid { get => _advancedscheduleid; set => SetProperty(ref _advancedscheduleid, value); }
        private advancedschedule _advancedschedule;
        public virtual advancedschedule advancedschedule { get => _advancedschedule; set => SetProperty(ref _advancedschedule, value); }
        private weekschedule _weekschedule;
        public virtual weekschedule weekschedule { get => _weekschedule; set => SetProperty(ref _weekschedule, value); }
        private personduty _personduty;
        public virtual personduty personduty { get => _personduty; set => SetProperty(ref _personduty, value); }
        /// <summary>
        /// Two schedules of the same duty with the same start date count as the same row. The
        /// copies made by AssignBaseData all carry persondutyid 0, so copies sharing a start date
        /// compare equal.
        /// </summary>
        public bool KeyEquals(persondutyschedule other) => persondutyid == other.persondutyid && fromdate == other.fromdate;
        public System.Linq.Expressions.Expression<Func<persondutyschedule, bool>> GetKeyComparer() => other => persondutyid == other.persondutyid && fromdate == other.fromdate;

    }

    /// <summary>
    /// Reusable set of duty terms with one schedule attached directly rather than dated schedule
    /// rows; fromdate is optional here, unlike on personduty, and personduties lists the duties
    /// using it.
    /// </summary>
    public class persondutytemplate : BaseModel, IKeyEquatable<persondutytemplate>, Lantavex.Base.IComparableByKey<persondutytemplate>
    {
        /// <summary>
        /// Same wrapper behaviour as on persondutyschedule: a fresh object per read, and the setter
        /// overwrites both references.
        /// </summary>
        public WeekOrAdvancedSchedule WeekOrAdvanced
        {
            get { return new WeekOrAdvancedSchedule() { week = weekschedule, advanced = advancedschedule }; }
            set
            {
                weekschedule = value.week;
                advancedschedule = value.advanced;

            }
        }

        /// <summary>
        /// Same precedence as on persondutyschedule: week schedule first, then advanced, otherwise
        /// null.
        /// </summary>
        public string schedulename
        {
            get
            {
                if (weekschedule != null)
                    return weekschedule.name;
                if (advancedschedule != null)
                    return advancedschedule.name;
                return null;
            }
        }

        public persondutytemplate() : base()
        {
            // Starts with an empty duty list so a new template has a collection to add to.
            personduties = new ObservableCollection<personduty>();
        }
        private int _persondutytemplateid;
        public int persondutytemplateid { get => _persondutytemplateid; set => SetProperty(ref _persondutytemplateid, value); }
        private string _name;
        public string name { get => _name; set => SetProperty(ref _name, value); }
        private decimal _weekhours;
        public decimal weekhours { get => _weekhours; set => SetProperty(ref _weekhours, value); }
        private decimal? _dayhours;
        public decimal? dayhours { get => _dayhours; set => SetProperty(ref _dayhours, value); }
        private decimal? _hourlywage;
        public decimal? hourlywage { get => _hourlywage; set => SetProperty(ref _hourlywage, value); }
        private DateTime? _fromdate;
        public DateTime? fromdate { get => _fromdate; set => SetProperty(ref _fromdate, value); }
        private DateTime? _todate;
        public DateTime? todate { get => _todate; set => SetProperty(ref _todate, value); }
        private ReportingType _reportingtype;
        public ReportingType reportingtype { get => _reportingtype; set => SetProperty(ref _reportingtype, value); }
        private decimal? _fixedwage;
        public decimal? fixedwage { get => _fixedwage; set => SetProperty(ref _fixedwage, value); }
        private int? _weekscheduleid;
        public int? weekscheduleid { get => _weekscheduleid; set => SetProperty(ref _weekscheduleid, value); }
        private int? _advancedscheduleid;
        public int? advancedscheduleid { get => _advancedscheduleid; set => SetProperty(ref _advancedscheduleid, value); }
        private decimal? _mealticketafterhours;
        public decimal? mealticketafterhours { get => _mealticketafterhours; set => SetProperty(ref _mealticketafterhours, value); }
        private advancedschedule _advancedschedule;
        public virtual advancedschedule advancedschedule { get => _advancedschedule; set => SetProperty(ref _advancedschedule, value); }
        private ICollection<personduty> _personduties;
        public virtual ICollection<personduty> personduties { get => _personduties; set => SetProperty(ref _personduties, value); }
        private weekschedule _weekschedule;
        public virtual weekschedule weekschedule { get => _weekschedule; set => SetProperty(ref _weekschedule, value); }
        /// <summary>
        /// Templates are matched by their id alone, both directly and in the expression form below.
        /// </summary>
        public bool KeyEquals(persondutytemplate other) => persondutytemplateid == other.persondutytemplateid;
        public System.Linq.Expressions.Expression<Func<persondutytemplate, bool>> GetKeyComparer() => other => persondutytemplateid == other.persondutytemplateid;
    }


}
