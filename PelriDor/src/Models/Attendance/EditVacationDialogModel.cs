/*
 * Backs a dialog for creating or editing a person's vacation, built on VacationBase, which holds
 * the dates, activity, duty and database context. It offers select lists and date strings for the
 * form, computes the length in days and hours lazily through database functions, validates the
 * input in CanConfirm, checks edit rights, and saves inside a transaction that is committed only
 * when the person's vacations do not overlap. Each of the three constructors sets LoggedPersonId
 * and marks the dialog as shown.
 */
using JalnoTro;
using MilaLio.Const;
using MilaLio.Modules;
using MilaLio.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace PelriDor.Models.Attendance
{
    public class EditVacationDialogModel : VacationBase
    {
        public bool DialogShowen { get; set; }

        /// <summary>
        /// Cached result of ComputeTime; it stays null until DayCount or HourCount is first read.
        /// </summary>
        private double? dayCount;
        public double DayCount
        {
            get
            {
                // The first access computes both counts at once; later reads return the cached
                // value even if the dates change, until ComputeTime is called again.
                if (!dayCount.HasValue) { ComputeTime(); }
                return dayCount.Value;
            }
        }

        private double? hourCount;
        public double HourCount
        {
            get
            {
                if (!hourCount.HasValue) { ComputeTime(); }
                return hourCount.Value;
            }
        }

        public VacationType Vtype { get { return vtype; } }
        public int? VacationPersonId { get { return editedPerson?.personid; } }

        //formatting to html markup
        public List<SelectListItem> AvialableActivitiesSelect
        {
            get
            {
                return Activities.ToList()
                    .ConvertAll(a =>
                    {
                        return new SelectListItem()
                        {
                            Text = a.name,
                            Value = a.activityid.ToString(),
                            Selected = Activity?.activityid == a.activityid

                        };
                    });
            }
        }

        public List<SelectListItem> PersonDutiesSelect
        {
            get
            {
                return PersonDuties.ToList()
                    .ConvertAll(a =>
                    {
                        return new SelectListItem()
                        {
                            Text = a.name,
                            Value = a.persondutyid.ToString(),
                            Selected = PersonDuty?.persondutyid == a.persondutyid
                        };
                    });
            }
        }

        public List<SelectListItem> FractionList
        {
            get
            {
                List<SelectListItem> items = new List<SelectListItem>();
                // Option values are the enum names produced by ToString.
                items.Add(new SelectListItem() { Text = generally.FirstHalf, Value = DayPart.First.ToString(), Selected = Fraction == DayPart.First });
                items.Add(new SelectListItem() { Text = generally.SecondHalf, Value = DayPart.Second.ToString(), Selected = Fraction == DayPart.Second });
                return items;
            }
        }

        public string DateFromForm
        {
            get
            {
                // Date only, the value format of an HTML date input.
                return DateFrom.ToString("yyyy-MM-dd");
            }
        }

        public string DateToForm
        {
            get
            {
                return DateTo.ToString("yyyy-MM-dd");
            }
        }

        public int? VacationId
        {
            get
            {
                // An id of 0 means the vacation has not been saved yet, so it is reported as null,
                // the same as a missing vacation.
                if (originalVacation?.vacationid == 0)
                {
                    return null;
                }
                return originalVacation?.vacationid;
            }
        }

        public bool CanConfirm
        {
            get
            {
                // Collects every failing rule instead of stopping at the first; reading this
                // property writes the joined messages into ErrorMessage as a side effect.
                List<string> errors = new List<string>();
                if (DateFrom > DateTo)
                {
                    errors.Add("Prezence má čas ukončení před časem zahájení.");
                }
                if (Activity == null)
                {
                    errors.Add("Pole Aktivita je povinné.");
                }
                if (PersonDuty == null)
                {
                    errors.Add("Pole Úvazek je povinné.");
                }
                // The overlap flag comes from inherited state; this property does not recompute
                // it.
                if (_isOverlapping)
                {
                    errors.Add("V kolizi s jinou blokovou prezencí.");
                }

                ErrorMessage = string.Join("\n", errors);
                // Valid only when no rule failed, that is, when the joined text is empty.
                return ErrorMessage == string.Empty;
            }
        }

        public EditVacationDialogModel(vacation vacation, int loggedPersonId, CsbehereDbContext ctx) : base(vacation, ctx)
        {
            LoggedPersonId = loggedPersonId;
            DialogShowen = true;
        }

        public EditVacationDialogModel(CsbehereDbContext ctx, int? personid, person person, VacationType vtype, DateTime dayfrom, DateTime? dayto = default(DateTime?)) : base(ctx, person, dayfrom, dayto)
        {
            LoggedPersonId = personid;
            this.vtype = vtype;
            DialogShowen = true;
        }

        public EditVacationDialogModel(CsbehereDbContext ctx, int? personid, person editedPerson, vacation originalVacation, VacationType? vtype, DateTime? dateTo, DateTime? dateFrom, DayPart? fraction, int? duty, int? activity, string note) : base(ctx, personid, editedPerson, originalVacation, vtype, dateTo, dateFrom, fraction, duty, activity, note)
        {
            LoggedPersonId = personid;
            DialogShowen = true;
        }

        public void ComputeTime()
        {
            // Both values come from database functions that take the duty id, the date range and
            // the times; PersonDuty must be set, or reading its id throws NullReferenceException.
            dayCount = _ctx.vacationlength_days(PersonDuty.persondutyid, DateFrom, DateTo, timefrom, timeto);
            hourCount = _ctx.vacationlength_hours(PersonDuty.persondutyid, DateFrom, DateTo, timefrom, timeto);
        }

        protected override bool EnsureRightsOK()
        {
            // Users with vacation-change rights may always edit. Others may edit only their own
            // vacation, and only while it has no authorization (presauthid is null); each refusal
            // sets its own ErrorMessage.
            if (!editedPerson.HaveRightForVacationChanges(_ctx, LoggedPersonId))
            {
                if (LoggedPersonId != editedPerson.personid)
                {
                    ErrorMessage = Sentences.YouDoNotHavePermissionEditBlockActivities;
                    return false;
                }

                if (originalVacation.presauthid != null)
                {
                    ErrorMessage = Sentences.ThisBlockIsAuthorizedCannotEdit;
                    return false;
                }
            }

            return true;
        }

        public bool SaveChangesAndCheckOverlap()
        {
            using (var t = _ctx.BeginTransaction())
            {
                // SaveChanges runs inside the transaction so that the overlap check sees the new
                // rows; when they overlap, the block is left without Commit and the error message
                // below is set.
                _ctx.SaveChanges();
                if (!editedPerson.VacationsOverlap(_ctx))
                {
                    t.Commit();
                    return true;
                }
            }

            ErrorMessage = Sentences.ErrorSavingHolidayChanges;
            return false;
        }

        protected override bool ShowDialog()
        {
            // Returns the flag that every constructor sets to true; a caller can clear
            // DialogShowen to suppress the dialog.
            return DialogShowen;
        }
    }
}
