/*
 * Holds the editable state behind an add/edit dialog for a block-presence vacation. That state is
 * the date range, the start and end as fractions of a day (0 to 1), the activity, the person duty
 * and the note. Three constructors prepare the state: one from a person and dates, one from an
 * existing vacation entity, and one from a full set of optional values. Subclasses supply the
 * rights check and the dialog itself. ShowAddDialog and ShowEditDialog run those two steps in
 * order, then IntoVacation copies the state into the entity. Day and hour counts, and the length
 * mode, come from database calls on the shared context.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JalnoTro;
using System.Windows;
using MilaLio.Const;
using MilaLio.Utils;
using System.Data.Entity;
using System.Data;

namespace MilaLio.Modules
{
	public abstract class VacationBase
	{
		/// <summary>
		/// Set only by the protected constructor with explicit values; the other two constructors
		/// leave it null. It is used for createdby, lastchangedby, authorizedby and the rights
		/// check.
		/// </summary>
		protected System.Nullable<int> LoggedPersonId { get; set; }

		/// <summary>
		/// Vacation, kterou tato instance vytvarela a vraci Pri ShowAddDialog nebo ShowDialog
		/// </summary>
		public vacation Vacation { get { return newVacation; } }

		public activity Activity
		{
			get
			{
				return _activity;
			}
			set
			{
				if (value != _activity)
				{
					_activity = value;
				}
			}
		}

		public string Note
		{
			get
			{
				return _note;
			
			}
			set
			{
				_note = value;
			}
		}

		public IEnumerable<activity> Activities { get; protected set; }

        public personduty PersonDuty
        {
            get
            {
                return _personduty;
            }
            set
            {
                if (value != _personduty)
                {
                    _personduty = value;
                }
            }
        }

        public IEnumerable<personduty> PersonDuties { get; protected set; }

        /// <summary>
        /// Pairs each duty with whether it covers the vacation. A single or half day only needs the
        /// duty to be active on DateSingle; a multi-day vacation needs the duty to span the whole
        /// range. Example: a duty from day 1 to day 10 and a vacation from day 9 to day 12 gives
        /// false. The sequence is lazy, so PersonDuties must already be set.
        /// </summary>
        public IEnumerable<Tuple<personduty, bool>> EligiblePersonDuties
		{
			get
			{
				if (IsHalfDay || IsSingleDay)
					return PersonDuties.Select(pd =>
					{
						return new Tuple<personduty, bool>(pd, pd.fromdate <= this.DateSingle && (pd.todate == null || pd.todate >= this.DateSingle));
					});    
				else
					return PersonDuties.Select(pd =>
					{
						return new Tuple<personduty, bool>(pd, pd.fromdate <= this.DateFrom && (pd.todate == null || pd.todate >= this.DateTo));
					});    
			}
		}

        /// <summary>
        /// Recomputed by a database function on every read, and null while no duty is chosen.
        /// </summary>
        public System.Nullable<double> DayCount
		{
			get
			{
                if (this.PersonDuty != null)
                {
                    return _ctx.vacationlength_days(this.PersonDuty.persondutyid, this.DateFrom, this.DateTo, this.timefrom, this.timeto);
                }
                else
                {
                    return null;
                }
            }
        }

		public System.Nullable<double> HourCount
		{
			get
			{
				if (this.PersonDuty != null)
				{
					return _ctx.vacationlength_hours(this.PersonDuty.persondutyid, this.DateFrom, this.DateTo, this.timefrom, this.timeto);
				}
				else
				{
					return null;
				}
			}
		}

        protected readonly person editedPerson;


        protected VacationType vtype;
        protected DateTime dayfrom;
        protected DateTime dayto;
        protected Decimal timefrom;
        protected Decimal timeto;

        protected CsbehereDbContext _ctx;

        protected readonly vacation originalVacation;
		protected vacation newVacation;

		protected activity _activity;
		protected string _note;
		protected personduty _personduty;

        /// <summary>
        /// Cached on first use from the single row of csbehereglobals. Single throws unless that
        /// table holds exactly one row.
        /// </summary>
        protected ActivityLengthMode? _activitylengthmode;
        protected ActivityLengthMode activityLengthMode
        {
            get
            {
                if (_activitylengthmode == null)
                {
                    _activitylengthmode = _ctx.csbehereglobals.Single().activitylengthmode;
                }

                return _activitylengthmode.Value;
			}
        }

        public bool ShowDayCount
        {
            get
            {
                return activityLengthMode == ActivityLengthMode.DAY || activityLengthMode == ActivityLengthMode._BOTH;
            }
        }

		public bool ShowHourCount
		{
			get
			{
				return activityLengthMode == ActivityLengthMode.HOUR || activityLengthMode == ActivityLengthMode._BOTH;
			}
		}


		protected bool _isOverlapping;
		/// <summary>
		/// Each read reruns isOverlap and stores its result in _isOverlapping. CanConfirm reads
		/// that field, so it reflects the most recent read of this property.
		/// </summary>
		public bool IsOverlapping
		{
			get 
            {
                var off = isOverlap();

                if (_isOverlapping != off)
                {
                    _isOverlapping = !_isOverlapping;
                }

                return _isOverlapping; 
            }
		}
        /// <summary>
        /// Requires PersonDuty to be set. The duty is loaded again from the context so that its
        /// vacations collection is searched.
        /// </summary>
        protected bool isOverlap()
        {
            var PersonDuty = _ctx.personduties.Single(p => p.persondutyid == this.PersonDuty.persondutyid);
            
            // Date ranges intersect when each starts on or before the other ends; the edited
            // vacation itself is excluded by reference, or by id once it has been saved.
            var overlaps = PersonDuty.vacations.Where(v => v.datefrom <= DateTo && DateFrom <= v.dateto && v != originalVacation && (v.vacationid == 0 || v.vacationid != originalVacation.vacationid));

            // For full-day and multi-day vacations, any intersecting vacation is a collision. For
            // a day part, only an intersecting whole-day vacation, or one on the same dates with
            // the identical time range, collides. Example: this one runs 0 to 0.5 and another runs
            // 0.5 to 1 on the same day, so there is no collision.
            if (this.vtype != VacationType.DayPart)
            {
                return overlaps.Any();
            }
            else
            {
                if (overlaps.Any(o => o.timefrom == 0.0m && o.timeto == 1.0m))
                    return true;

                var oo = overlaps.Where(o => o.datefrom == this.dayfrom && o.dateto == this.dayto);

                return oo.Any(o => o.timefrom == this.timefrom && o.timeto == this.timeto);

            }
        }


		public bool IsSingleDay
		{
			get
			{
				return vtype == VacationType.FullDay;
			}
			// The assigned value is ignored: any assignment, even false, switches to a full single
			// day, collapses the range to dayfrom and resets the times to 0 to 1.
			set
			{
				vtype = VacationType.FullDay;
				dayto = dayfrom;

				timefrom = Decimal.Zero;
				timeto = Decimal.One;
			}
		}

		public bool IsHalfDay
		{
			get
			{
				return vtype == VacationType.DayPart;
			}
			set
			{
				vtype = VacationType.DayPart;

				dayto = dayfrom;

				// An existing half (for example 0.5 to 1) is kept. A whole day becomes the first
				// half, 0 to 0.5.
				if (timefrom == Decimal.Zero && timeto == Decimal.One)
				{
					timeto = 0.5m;
				}
			}
		}

		public bool IsMultipleDays
		{
			get
			{
				return vtype == VacationType.ManyDays;
			}
			set
			{
				vtype = VacationType.ManyDays;

				// A multi-day vacation always spans at least two dates. When both ends are equal,
				// the end moves to the next day and the times reset to a whole day.
				if (dayto == dayfrom)
				{
					dayto = dayfrom.AddDays(1);
				}

				timefrom = Decimal.Zero;
				timeto = Decimal.One;
			}
		}

        public DateTime DateFrom
        {
            get
            {
                return dayfrom;
            }
            set
            {
                if (dayfrom != value)
                {
                    dayfrom = value;

                    // Keeps DateFrom not after DateTo by moving the end forward. Example: the
                    // range is day 5 to day 5 and DateFrom is set to 7, so DateTo becomes 7. The
                    // nested DateTo setter then finds no conflict.
                    if (DateTo < DateFrom)
                    {
                        DateTo = DateFrom;
                    }
                }
            }
        }

        public DateTime DateTo
        {
            get
            {
                return dayto;
            }
            set
            {
                if (dayto != value)
                {
                    dayto = value;

                    if (DateFrom > DateTo)
                    {
                        DateFrom = DateTo;
                    }
                }
            }
        }

        /// <summary>
        /// Sets both ends to one day without changing vtype or the times.
        /// </summary>
        public DateTime DateSingle
        {
            get
            {
                return dayfrom;
            }
            set
            {
                if ((dayfrom != value) || (dayfrom != value))
                {
                    dayfrom = value;
                    dayto = value;
                }
            }
        }

        /// <summary>
        /// Maps the time pair to a half. Any other pair, including a whole day 0 to 1, reads as
        /// null. Setting null restores a whole day.
        /// </summary>
        public DayPart? Fraction
        {
            get
            {
                if (this.timefrom == Decimal.Zero && this.timeto == 0.5m)
                {
                    return DayPart.FirstHalf;
                }
                else if (this.timefrom == 0.5m && this.timeto == Decimal.One)
                {
                    return DayPart.SecondHalf;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (value.HasValue)
                {
                    switch (value.Value)
                    {
                        case DayPart.FirstHalf:
                            this.timefrom = Decimal.Zero;
                            this.timeto = 0.5m;
                            break;
                        case DayPart.SecondHalf:
                            this.timefrom = 0.5m;
                            this.timeto = Decimal.One;
                            break;
                        default:
                            throw new Exception("bad value");
                    }
                }
                else
                {
                    this.timefrom = Decimal.Zero;
                    this.timeto = Decimal.One;
                }
            }
        }

        public string ErrorMessage { get; protected set; }

		/// <summary>
		/// Rebuilds ErrorMessage on every read, with the Czech messages joined by newlines, and
		/// returns true only when no rule failed.
		/// </summary>
		public bool CanConfirm
		{
			get
			{
				var el = new List<string>();

				if (this.Activity == null)
                {
					el.Add("Pole Aktivita je povinné");
				}

				if (this.PersonDuty == null)
                {
					el.Add("Pole Úvazek je povinné");
				}

				if (this._isOverlapping == true)
				{
					el.Add("V kolizi s jinou blokovou prezencí");
				}

				ErrorMessage = string.Join("\n", el);

				return ErrorMessage == String.Empty;
			}
		}

        protected abstract bool EnsureRightsOK();

        /// <summary>
        /// Starts a new vacation at dayfrom. It is FullDay when no end is given or the end equals
        /// the start, and ManyDays otherwise. originalVacation is a blank entity, so no existing
        /// vacation is excluded from the overlap check.
        /// </summary>
        public VacationBase(CsbehereDbContext ctx, person person, DateTime dayfrom, DateTime? dayto = null)
		{
            _ctx = ctx;

			originalVacation = new vacation();
            newVacation = null;

			this.dayfrom = dayfrom;
			this.dayto = dayto ?? dayfrom;

			this.vtype = this.dayfrom != this.dayto ? VacationType.ManyDays : VacationType.FullDay;

			this.timefrom = Decimal.Zero;
			this.timeto = Decimal.One;

			Activity = null;
            Activities = _ctx.activities.Where( a => a.blockpresence == true ).ToList();
			
            var pds = _ctx.personduties.Where( pd => pd.personid == person.personid ).ToList();

            this.PersonDuties = pds;
            // Reads PersonDuties and the dates, so it must follow their assignment. It picks the
            // first duty covering the dates, or null when none does.
            this.PersonDuty = EligiblePersonDuties.FirstOrDefault(epd => epd.Item2 == true)?.Item1;

			this.editedPerson = person;
		}

		/// <summary>
		/// Edits an existing entity. original and new point to the same object, so IntoVacation
		/// writes straight into it. The mode is inferred: different dates give ManyDays; the same
		/// date with 0 to 1 gives FullDay; the same date otherwise gives DayPart.
		/// </summary>
		public VacationBase(vacation vacation, CsbehereDbContext ctx)
		{
            _ctx = ctx;

			this.originalVacation = vacation;
			this.newVacation = vacation;

			this.dayfrom = vacation.datefrom;
			this.dayto = vacation.dateto;
			this.timefrom = vacation.timefrom;
			this.timeto = vacation.timeto;

			if (this.dayfrom == this.dayto)
			{
				if (this.timefrom == Decimal.Zero && this.timeto == Decimal.One)
				{
					this.vtype = VacationType.FullDay;
				}
				else
				{
					this.vtype = VacationType.DayPart;
				}
			}
			else
			{
				this.vtype = VacationType.ManyDays;
			}

			Activity = vacation.activity;
            Activities = _ctx.activities.Where( a => a.blockpresence == true ).ToList();

            this.PersonDuty = vacation.personduty;
			this.PersonDuties = vacation.personduty.person.personduties;
            
			this.Note = vacation.note;
			
            this.editedPerson = vacation.personduty.person;
		}

        /// <summary>
        /// When dateTo is missing but dateFrom is given, the end defaults to the next day.
        /// </summary>
        protected VacationBase(CsbehereDbContext ctx, int? personid, person editedPerson, vacation originalVacation, VacationType? vtype, DateTime? dateTo,
								DateTime? dateFrom, DayPart? fraction, int? duty, int? activity, string note)
        {
            _ctx = ctx;

            LoggedPersonId = personid;
			
			this.Note = note;

			this.editedPerson = editedPerson;
			this.PersonDuties = editedPerson.personduties;
			this.Activities = ctx.activities.Where(a => a.blockpresence == true).ToList();

            if (dateFrom != null)
            {
                this.dayfrom = dateFrom.Value;
            }

            if (dateTo != null)
            {
                this.dayto = dateTo.Value;
            }
            else if (dateFrom != null)
            {
                this.dayto = dateFrom.Value.AddDays(1);
            }

			// Set before the mode handling below. IsHalfDay keeps this half, while IsSingleDay and
			// IsMultipleDays reset the times to a whole day.
			this.Fraction = fraction;

            if (duty != null)
            {
                this.PersonDuty = ctx.personduties.SingleOrDefault(p => p.persondutyid == duty.Value);
            }

            if (activity != null)
            {
                this.Activity = ctx.activities.SingleOrDefault(a => a.activityid == activity);
            }

            if (vtype != null)
            {
                this.vtype = vtype.Value;

                if ((vtype == VacationType.DayPart || vtype == VacationType.FullDay) && dateFrom != null)
                {
                    this.DateSingle = dateFrom.Value;

                    if (vtype == VacationType.DayPart)
                    {
                        this.IsHalfDay = true;
                    }
                    else
                    {
                        this.IsSingleDay = true;
                    }
                }
                else
                {
                    // Also reached for DayPart or FullDay when no dateFrom was given.
                    this.IsMultipleDays = true;
                }

            }

            // The given entity, or a new one, receives the computed state. It then serves as both
            // the original and the edited vacation.
            if (originalVacation == null)
            {
                originalVacation = new vacation();
            }

            originalVacation.datefrom = this.DateFrom;
            originalVacation.dateto = this.DateTo;
            originalVacation.timefrom = this.timefrom;
            originalVacation.timeto = this.timeto;
            originalVacation.activity = this.Activity;
            originalVacation.personduty = this.PersonDuty;
            originalVacation.note = this.Note;

            this.originalVacation = originalVacation;
            this.newVacation = originalVacation;
        }

        /// <summary>
        /// Copies the state into the wrapped entity. With authorize, it attaches a new
        /// authorization record stamped with the logged person and the current time; otherwise it
        /// clears presauthid. daycount needs a non-null PersonDuty.
        /// </summary>
        public void IntoVacation(vacationex v, bool authorize)
        {
            v.vacation.datefrom = DateFrom;
            v.vacation.dateto = DateTo;
			v.vacation.timefrom = timefrom;
			v.vacation.timeto = timeto;
			v.vacation.activity = Activity;
			v.vacation.personduty = PersonDuty;
			v.vacation.note = this._note;
			v.vacation.lastchangedby = LoggedPersonId;
			v.vacation.lastchangedatat = DateTime.Now;

			if (authorize)
			{
				v.vacation.presauth = new presenceauthorization()
				{
					authorizedby = this.LoggedPersonId,
					authorizedat = DateTime.Now
				};
			}
			else
			{
				v.vacation.presauthid = null;
			}
			

            v.daycount = _ctx.vacationlength_days(this.PersonDuty.persondutyid, this.DateFrom, this.DateTo, this.timefrom, this.timeto);
        }

        /// <summary>
        /// Returns false with a null result when the rights check or the dialog fails. The fresh
        /// entity is created before ShowDialog, so the dialog works with it.
        /// </summary>
        public bool ShowAddDialog(out vacationex added)
        {
            if (!EnsureRightsOK())
            {
                added = null;
                return false;
            }

            newVacation = new vacation
            {
                createdby = this.LoggedPersonId,
                createdat = DateTime.Now,
            };

            if (ShowDialog())
            {
                added = new vacationex
                {
                    vacation = this.newVacation
                };

                // The authorize flag is the edited person's HaveRightForVacationChanges result for
                // the logged person.
                IntoVacation(added, editedPerson.HaveRightForVacationChanges(_ctx, this.LoggedPersonId));

                // Registers the entity in the context set and in its duty's vacations collection.
                // The second step means later overlap checks through that duty see it.
                _ctx.vacations.Add(this.newVacation);
                this.newVacation.personduty.vacations.Add(this.newVacation);

                return true;
			}

			added = null;
			return false;
        }

		public bool ShowEditDialog()
		{
            if (!EnsureRightsOK())
            {
                return false;
            }

            if (ShowDialog())
            {
                // The wrapper, and the daycount stored in it, are discarded. Only the fields
                // written into newVacation remain.
                IntoVacation(new vacationex() {vacation = this.newVacation}, editedPerson.HaveRightForVacationChanges(_ctx, this.LoggedPersonId));
                return true;
            }
            else
            {
                return false;
            }
        }

        protected abstract bool ShowDialog();
    }
}
