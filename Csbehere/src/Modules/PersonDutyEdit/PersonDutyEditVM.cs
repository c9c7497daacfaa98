/*
 * Edits one personduty for a form, with the schedule and template lists supplied by the
 * constructor. pd must be set before SelectedTemplate or mealticketactive is used, because both
 * write into it. Picking a template copies its hours, wage, dates, reporting type and meal ticket
 * value onto pd, and it can record the template's schedule in an entry dated today.
 */
using Lantavex.Base;
using JalnoTro;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csbehere.Modules.PersonDutyEdit
{
  internal class PersonDutyEditVM : VMBase
  {
    private IEnumerable<weekschedule> weekschedules;
    private IEnumerable<advancedschedule> advancedschedules;
    private IEnumerable<persondutytemplate> templates;

    public PersonDutyEditVM(IEnumerable<weekschedule> weekschedules, IEnumerable<advancedschedule> advancedschedules, IEnumerable<persondutytemplate> persondutytemplates)
    {
      this.weekschedules = weekschedules;
      this.advancedschedules = advancedschedules;
      this.templates = persondutytemplates;
    }

    private personduty _pd;
    public personduty pd
    {
      get
      {
        return _pd;
      }
      set
      {
        _pd = value;
        // This writes the backing field, not the property, so it raises no change notice and
        // leaves mealticketafterhours as it is.
        _mealticketactive = value.mealticketafterhours != null;
      }
    }

    public IEnumerable<WeekOrAdvancedSchedule> WeekOrAdvancedSchedules
    {
      get
      {
        // Week and advanced schedules are each wrapped, and one more entry with neither set is
        // added at the end.
        return (weekschedules.Select(ws => new WeekOrAdvancedSchedule() { week = ws })).Union
               (advancedschedules.Select(advs => new WeekOrAdvancedSchedule() { advanced = advs })).Union
               (new WeekOrAdvancedSchedule[] { new WeekOrAdvancedSchedule() });
      }
    }

    public IEnumerable<persondutytemplate> DutyTemplates
    {
      get
      {
        return templates;
      }
    }

    public persondutytemplate SelectedTemplate
    {
      get
      {
        return pd.persondutytemplate;
      }
      set
      {
        pd.persondutytemplate = value;
        pd.weekhours = value.weekhours;
        pd.dayhours = value.dayhours;
        pd.hourlywage = value.hourlywage;
        // pd keeps its own fromdate when the template has none, while todate below is always
        // copied.
        if (value.fromdate.HasValue)
        {
          pd.fromdate = value.fromdate.Value;
        }
        pd.todate = value.todate;
        pd.reportingtype = value.reportingtype;
        pd.fixedwage = value.fixedwage;
        pd.mealticketafterhours = value.mealticketafterhours;
        // This goes through the property so the change notice fires.
        mealticketactive = pd.mealticketafterhours != null;
        // When the template names no schedule, pd's schedule entries stay untouched.
        if (value.advancedschedule != null || value.weekschedule != null)
        {
          // If the template is picked twice on the same day, the same entry is reused.
          // SingleOrDefault throws if pd already has more than one entry dated today.
          var ps = pd.persondutyschedules.SingleOrDefault(pds => pds.fromdate == DateTime.Today);
          if (ps == null)
          {
            ps = new persondutyschedule() { fromdate = DateTime.Today };
            pd.persondutyschedules.Add(ps);
          }
          ps.advancedschedule = value.advancedschedule;
          ps.weekschedule = value.weekschedule;
        }
      }
    }

    private bool _mealticketactive;
    public bool mealticketactive
    {
      get
      {
        return _mealticketactive;
      }
      set
      {
        _mealticketactive = value;
        // Switching off clears pd's value. Switching on leaves pd unchanged.
        if (!_mealticketactive)
        {
          pd.mealticketafterhours = null;
        }
        this.RaisePropertyChanged("mealticketactive");
      }
    }
  }

}
