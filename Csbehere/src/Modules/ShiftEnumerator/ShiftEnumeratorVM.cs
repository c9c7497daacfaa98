using System;
using System.Collections.Generic;
using System.Linq;
using JalnoTro;
using Lantavex.Base;
using Lantavex.UI.Generic;

namespace Csbehere.Modules.ShiftEnumerator
{
    /// <summary>
    /// One planned shift of one person, as the shift overview lists it.
    /// </summary>
    public class ShiftEnumeratorRow
    {
        public string Person { get; set; }
        public DateTime? Date { get; set; }
        public DateTime? From { get; set; }
        public DateTime? To { get; set; }
        public decimal Hours { get; set; }
    }

    /// <summary>
    /// Lists the shifts the database plans for every person in the chosen days (From to To, both
    /// included), ordered by person and start; the period starts as the current month.
    /// </summary>
    public class ShiftEnumeratorVM : VMBase
    {
        private DateTime _from = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        private DateTime _to;
        private List<ShiftEnumeratorRow> _shifts = new List<ShiftEnumeratorRow>();

        public DateTime From { get => _from; set => SetProperty(ref _from, value); }
        public DateTime To { get => _to; set => SetProperty(ref _to, value); }
        public List<ShiftEnumeratorRow> Shifts { get => _shifts; private set => SetProperty(ref _shifts, value); }

        public RelayCommand Refresh => new RelayCommand(Load);

        public ShiftEnumeratorVM()
        {
            _to = _from.AddMonths(1).AddDays(-1);
        }

        public void Load()
        {
            using (var dbctx = new CsbehereDbContext())
            {
                var shifts = dbctx.computepersonshiftsreal(From.Date, To.Date.AddDays(1)).ToList();
                var ids = shifts.Select(s => s.personid).Distinct().ToList();
                var names = dbctx.persons.Where(p => ids.Contains(p.personid)).ToList().ToDictionary(p => p.personid, p => p.lastnamefirstname);
                Shifts = shifts.Select(s => new ShiftEnumeratorRow
                {
                    Person = names.TryGetValue(s.personid, out var n) ? n : s.personid.ToString(),
                    Date = s.date,
                    From = s.standarddatetimefrom ?? s.mindatetimefrom,
                    To = s.maxdatetimeto,
                    Hours = s.hours,
                }).OrderBy(r => r.Person).ThenBy(r => r.From).ToList();
            }
        }
    }
}
