using JalnoTro;
using Csbehere.Modules.MonthOverview;
using Csbehere.Utils;
using Lantavex.Base;
using MilaLio.Data;
using MilaLio.Modules;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Csbehere.Data.Other
{
    /// <summary>
    /// One person's day: the card presences and block absences that reach into the day and the
    /// shifts planned for it.
    /// </summary>
    public class PersonDayVM
    {
        public ObservableCollection<PersonDayPassPresence> Presence { get; }
        public ObservableCollection<PersonDayBlockPresence> Holidays { get; }
        public person Person { get; }
        public Interval Day { get; }

        public WeakAction PresenceAddedCallback { get; set; }
        public WeakAction VacationAddedCallback { get; set; }

        public PersonDayVM(ObservableCollection<PersonDayPassPresence> presence, ObservableCollection<PersonDayBlockPresence> holidays, person person, Interval day)
        {
            Presence = presence;
            Holidays = holidays;
            Person = person;
            Day = day;
        }

        IEnumerable<computepersonshifts_Result> _shifts;
        /// <summary>The planned shifts of the day; ShiftTime and InnerShiftTime follow them.</summary>
        public IEnumerable<computepersonshifts_Result> Shifts
        {
            get => _shifts;
            set
            {
                _shifts = value?.ToList();
                ShiftTime = _shifts?.Where(s => s.mindatetimefrom != null && s.maxdatetimeto != null)
                    .Select(s => new Interval(s.mindatetimefrom.Value, s.maxdatetimeto.Value)).ToList();
                // The inner part is the time the shift covers however it is placed: from its
                // latest start to its earliest end.
                InnerShiftTime = _shifts?.Where(s => s.maxdatetimefrom != null && s.mindatetimeto != null)
                    .Select(s => new Interval(s.maxdatetimefrom.Value, s.mindatetimeto.Value)).ToList();
            }
        }
        public List<Interval> ShiftTime { get; private set; }
        public List<Interval> InnerShiftTime { get; private set; }

        /// <summary>
        /// Inserts a presence at a fraction of the day, e.g. 0.25 gives 06:00.
        /// </summary>
        public void ShowInsertDialog(double relativeX)
        {
            var dialog = new EditPresenceDialog();
            var time = MathUtils.Lerp(Day.From, Day.To, (float)relativeX);
            var dialogvm = new EditPresenceDialogVM(Person.personid, time.Min(DateTime.Now), false);
            dialog.DataContext = dialogvm;
            if (!dialogvm.CanEdit)
            {
                MessageBox.Show("Nemáte oprávnění k úpravám prezence.");
                return;
            }
            if (dialog.ShowDialog() == true)
            {
                try
                {
                    dialogvm.Save();
                }
                catch (PresenceAlreadyAuthorizedException)
                {
                    MessageBox.Show("Požadovaná úprava by pozměnila už autorizovanou prezenci.", "Úprava zamítnuta");
                    return;
                }
                PresenceAddedCallback?.Invoke();
            }
        }
    }
}
