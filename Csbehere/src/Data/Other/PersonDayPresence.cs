/*
 * Represents one person's presence clipped to a single day and gives the UI commands and
 * day-limited lengths for it. Subclasses supply the person id, the rights check, authorization,
 * deletion and the edit dialog, and this base class wraps them in lazily created commands.
 * Inserting a presence builds an EditPresenceDialogVM, shows the dialog only when it allows
 * editing, saves, and then broadcasts the presence through Messenger. Every interval and length
 * property reads PersonPresence, so it must be set before any of them is bound.
 */
using Lantavex.Base;
using Lantavex.UI.Generic;
using Csbehere.Modules.MonthOverview;
using Csbehere.Utils;
using JalnoTro;
using MilaLio.Data;
using MilaLio.Modules;
using MilaLio.Utils;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.Data.Other
{
    public abstract class PersonDayPresence
    {
        public Interval Day { get; private set; }
        public PersonDayPresence(Interval day)
        {
            Day = day;
        }
        RelayCommand<object> _editPresence;
        /// <summary>
        /// Created on first read and cached, so every binding gets the same command instance.
        /// </summary>
        public RelayCommand<object> EditPresence => _editPresence ?? (_editPresence = new RelayCommand<object>((o) => showEditDialog()));
        RelayCommand<object> _deletePresence;
        public RelayCommand<object> DeletePresence => _deletePresence ?? (_deletePresence = new RelayCommand<object>((o) => DeleteThisPresence()));
        RelayCommand<object> _authorizePresence;
        /// <summary>
        /// The can-execute delegate calls hasRights, so the command stays disabled while the
        /// subclass reports no rights.
        /// </summary>
        public RelayCommand<object> AuthorizePresence => _authorizePresence ?? (_authorizePresence = new RelayCommand<object>((o) => authorize(), (o) => hasRights()));
        public abstract bool IsAuthorizable { get; }
        protected abstract bool hasRights();
        protected abstract void authorize();
        protected abstract void DeleteThisPresence();
        RelayCommand<object> _addVacation;
        public RelayCommand<object> AddVacation => _addVacation ?? (_addVacation = new RelayCommand<object>((e) => ShowAddVacationDialog()));
        public abstract void showEditDialog();
        public virtual RelayCommand<object> EndPresence { get; }

        /// <summary>
        /// Opens its own context and loads the person by _personID; Single throws unless exactly
        /// one person matches. The dialog is prefilled with this day's date, and nothing is saved
        /// unless the dialog is confirmed.
        /// </summary>
        private void ShowAddVacationDialog()
        {
            var ctx = new CsbehereDbContext();
            var person = ctx.persons.Single(p => p.personid == _personID);
            var vm = new Csbehere.Modules.Vacations.VacationVM(ctx, person, Day.From.Date);
            if (vm.ShowAddDialog(out vacationex _))
			{
                vm.SaveChangesAndCheckOverlap();
            }
        }

        public void ShowInsertDialog(double relativeX)
        {
            // relativeX is passed to Lerp between the start and end of the presence's in-day
            // interval, and the resulting time is used as the insert point without filling the
            // beginning.
            ShowInsertDialog(Utils.MathUtils.Lerp(IntervalInDay.From, IntervalInDay.To, (float)relativeX), false);
        }
        public void ShowInsertDialog(DateTime cd, bool fillBegining)
        {
            var dialog = new EditPresenceDialog();
            var dialogvm = new EditPresenceDialogVM(_personID, cd.Min(DateTime.Now), fillBegining);
            dialog.DataContext = dialogvm;
            // The dialog is shown only when the view model grants edit rights; otherwise the user
            // gets a message and nothing changes.
            if (dialogvm.CanEdit)
            {
                if (dialog.ShowDialog() == true)
                {
                    try
                    {
                        dialogvm.Save();
                    }
					catch (PresenceAlreadyAuthorizedException _)
					{
                        MessageBox.Show("Požadovaná úprava by pozměnila už autorizovanou prezenci.", "Úprava zamítnuta");
                        return;
                    }
                    // Sent only after a successful save, so listeners refresh with stored data.
                    Messenger<PersonPresence>.Send(dialogvm.PersonPresence);
                }
            }
            else
            {
                MessageBox.Show("Nemáte oprávnění k úpravám prezence.");
            }
        }
        protected abstract int _personID { get; }
        public PersonPresence PersonPresence { get; set; }
        public Interval IntervalInDay => PersonPresence.Interval.Intersect(Day);
        /// <summary>
        /// Example: a rounded presence from 22:00 to 06:00 seen on the second day intersects to
        /// 00:00–06:00, six hours, and a pause from 05:00 to 05:30 leaves five and a half hours.
        /// </summary>
        public TimeSpan NetLength => PersonPresence.RoundedInterval.Intersect(Day).Length - PersonPresence.Pauses.Sum(p => p.Intersect(Day).Length);
        /// <summary>
        /// When the presence's own activity counts as included, the in-day rounded length is kept
        /// minus pauses whose activity is not included; otherwise, including a null activity, only
        /// included pauses count. The registered and processed lengths below follow the same
        /// pattern.
        /// </summary>
        public TimeSpan NetIncludedLength => PersonPresence.Activity != null && PersonPresence.Activity.presencemode.ToBeIncluded()
            ? PersonPresence.RoundedInterval.Intersect(Day).Length - PersonPresence.Pauses.Where(p => p.Activity == null || !p.Activity.presencemode.ToBeIncluded()).Sum(p => p.Intersect(Day).Length)
            : PersonPresence.Pauses.Where(p => p.Activity != null && p.Activity.presencemode.ToBeIncluded()).Sum(p => p.Intersect(Day).Length);
        public TimeSpan NetRegisteredLength => PersonPresence.Activity != null && PersonPresence.Activity.presencemode.ToBeRegistered()
            ? PersonPresence.RoundedInterval.Intersect(Day).Length - PersonPresence.Pauses.Where(p => p.Activity == null || !p.Activity.presencemode.ToBeRegistered()).Sum(p => p.Intersect(Day).Length)
            : PersonPresence.Pauses.Where(p => p.Activity != null && p.Activity.presencemode.ToBeRegistered()).Sum(p => p.Intersect(Day).Length);
        public TimeSpan NetProcessedLength => PersonPresence.Activity != null && PersonPresence.Activity.presencemode.ToBeProcessed()
            ? PersonPresence.RoundedInterval.Intersect(Day).Length - PersonPresence.Pauses.Where(p => p.Activity == null || !p.Activity.presencemode.ToBeProcessed()).Sum(p => p.Intersect(Day).Length)
            : PersonPresence.Pauses.Where(p => p.Activity != null && p.Activity.presencemode.ToBeProcessed()).Sum(p => p.Intersect(Day).Length);

        /// <summary>
        /// Left-open means the presence began before this day; right-open means it is still running
        /// or ends after this day.
        /// </summary>
        public bool IsLeftOpen => PersonPresence.Interval.From < Day.From;
        public bool IsRightOpen => PersonPresence.IsOpen || PersonPresence.Interval.To > Day.To;
    }
}
