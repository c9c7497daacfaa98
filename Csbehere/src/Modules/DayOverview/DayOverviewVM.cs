/*
 * Builds a one-day timeline of people's pass presences and block absences for the selected date.
 * It rebuilds the list when the date changes, on a refresh command, on any vacation message, on a
 * presence message overlapping the shown day, or when a row's callback reports an edit. A person
 * tree's checked people filter the rows through a collection view. Refresh loads people, presences
 * and holidays into a new database context, joins them per person and replaces PeopleDay. That
 * replacement also reinstalls the filter on the new default view.
 */
using MilaLio;
using MilaLio.Data;
using JalnoTro;
using Lantavex.Base;
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;
using CalteTo;
using Csbehere.Data.Other;
using Csbehere.SpecificControls;
using Csbehere.Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.Specialized;
using Z.EntityFramework.Plus;
using MilaLio.Utils;

namespace Csbehere.Modules.DayOverview
{
    internal sealed class DayOverviewVM : VMBase, IHasContextButtons
    {
        public PersonGroupByTreeVM PersonTree { get; } = new PersonGroupByTreeVM("DayOverviewWithDutyOnly", "DayOverviewPresentOnly", "DayOverviewGroupingIndex", "DayOverviewPeople", null, false, false, true);

        public DayOverviewVM()
        {
            RefreshCommand = new RelayCommand(() => Refresh());
            AddDayCommand = new RelayCommand(() => CurrentDateTime = CurrentDateTime.AddDays(1));
            SubtractDayCommand = new RelayCommand(() => CurrentDateTime = CurrentDateTime.AddDays(-1));

            // The field starts at default(DateTime), which never equals Today, so this always runs
            // the first Refresh. That creates _peopleView before any checkbox change can call
            // refreshView.
            CurrentDateTime = DateTime.Today;

            PersonTree.CheckedPeople.CollectionChanged += CheckedPeopleChanged;
            Messenger<vacation>.Register((vacation _) => Refresh());
            // Only presences whose interval intersects [CurrentDateTime, CurrentDateTime + 1 day)
            // trigger a rebuild. Vacation messages above refresh unconditionally.
            Messenger<PersonPresence>.Register(pp =>
            {
                if(pp.Interval.IsIntersecting(new Interval(CurrentDateTime, CurrentDateTime.AddDays(1))))
                    Refresh();
            });
        }

        public ICommand RefreshCommand { get; internal set; }

        public ICommand AddDayCommand { get; internal set; }

        public ICommand SubtractDayCommand { get; internal set; }

        private ICollectionView _peopleView;
        private ObservableCollection<PersonDayVM> _peopleDay;
        public ObservableCollection<PersonDayVM> PeopleDay
        {
            get => _peopleDay;
            // Each new collection has its own default view, so the filter must be set again on
            // every assignment.
            set
            {
                _peopleDay = value;
                _peopleView = System.Windows.Data.CollectionViewSource.GetDefaultView(_peopleDay);
                _peopleView.Filter = filterPeople;
                RaisePropertyChanged("PeopleDay");
            }
        }

        List<TimeSpan> _hours;
        /// <summary>
        /// Built lazily once, with 24 entries from 00:00 to 23:00 at one-hour steps.
        /// </summary>
        public List<TimeSpan> HoursInDay => _hours ?? (_hours = Enumerable.Range(0, 24).Select(e => new TimeSpan(e, 0, 0)).ToList());

        DateTime _currentDateTime;
        public DateTime CurrentDateTime
        {
            get => _currentDateTime;
            set
            {
                // Assigning the same date does not reload. Add and Subtract always change it by
                // one day, so they always reload.
                if (_currentDateTime != value)
                {
                    _currentDateTime = value;
                    // The data is rebuilt before the change notification, so bindings see the new
                    // rows together with the new date.
                    Refresh();
                    RaisePropertyChanged("CurrentDateTime");
                }
            }
        }

        public string TabTitle => Properties.Labels.TAB_DAY_View;

        private void Refresh()
        {
            // A fresh context per refresh means each reload queries the database again rather than
            // reusing tracked entities.
            AppBusyManager.SetBusyState();
            var ctx = new CsbehereDbContext();
            var displayfrom = this.CurrentDateTime;
            var displayto = displayfrom.AddDays(1);
            var day = new Interval(displayfrom, displayto);
            // Future defers the people query until it is enumerated in the join below.
            var people = ctx.persons.Future();

            var pc = new PresenceComputer(ctx, displayfrom, displayto, null);

            var presence = MilaLio.Utils.PresenceUtils.FindPresenceAndPauses(pc);
            var holidays = MilaLio.Utils.PresenceGridUtils.FindHolidayPresence(pc);

            // Left joins every person to presences and holidays, keeping only people who match at
            // least one. Each row's child items and callbacks rebuild the whole list after an
            // edit. Sorting puts rows with any presence or holiday first (true sorts above false
            // when descending), then orders by last name and first name. For example, a person
            // whose presence entry exists but holds no intervals, and who has no holiday, is kept
            // but sorts last.
            PeopleDay = new ObservableCollection<PersonDayVM>((from p in people
                                                               join vpp in presence on p.personid equals vpp.Person.personid into press
                                                               from vpp in press.DefaultIfEmpty()
                                                               join h in holidays on p.personid equals h.Person.personid into hols
                                                               from h in hols.DefaultIfEmpty()
                                                               where vpp != null || h != null
                                                               select new PersonDayVM(new ObservableCollection<PersonDayPassPresence>(vpp?.Presence.Select(i => new PersonDayPassPresence(new Interval(displayfrom, displayto))
                                                               {
                                                                   PersonPresence = i,
                                                                   PassPresenceAddedOrChanged = new WeakAction(Refresh)
                                                               }) ?? Enumerable.Empty<PersonDayPassPresence>()),
                                                               new ObservableCollection<PersonDayBlockPresence>(h?.Presence.Select(h2 => new PersonDayBlockPresence(new Interval(displayfrom, displayto))
                                                               {
                                                                   PersonPresence = h2,
                                                                   PersonId = p.personid,
                                                                   VacationAddedOrChanged = new WeakAction(Refresh)
                                                               }) ?? Enumerable.Empty<PersonDayBlockPresence>()), p, day)
                                                               {
                                                                   PresenceAddedCallback = new WeakAction(Refresh),
                                                                   VacationAddedCallback = new WeakAction(Refresh),
                                                                   Shifts = pc.personshifts[p.personid]
                                                               }).OrderByDescending(pd => pd.Presence.Count > 0 || pd.Holidays.Count > 0).ThenBy(pd => pd.Person.lastname).ThenBy(pd => pd.Person.firstname));

            // The new rows are filtered again against the currently checked people.
            refreshView();
        }

        private void refreshView() => _peopleView.Refresh();

        /// <summary>
        /// Shows only rows whose person id is among the checked people, so with nothing checked the
        /// list is empty.
        /// </summary>
        private bool filterPeople(object obj) => PersonTree.CheckedPeople.Any(cp => cp.personid == ((PersonDayVM)obj).Person.personid);

        /// <summary>
        /// Checking or unchecking people only reapplies the filter, with no database reload.
        /// </summary>
        private void CheckedPeopleChanged(object sender, NotifyCollectionChangedEventArgs e) => refreshView();

        IEnumerable<ButtonData> _contextButtons;
        /// <summary>
        /// Created on first access and cached. F5 triggers the same RefreshCommand, and the second
        /// button saves the person tree's checkbox state.
        /// </summary>
        public IEnumerable<ButtonData> ContextButtons => _contextButtons ?? (_contextButtons = new ButtonData[] {
            new ButtonData { Command = RefreshCommand, Label = "Aktualizovat", Drawing = (Drawing)Application.Current.FindResource("DG_Refresh"), Key = System.Windows.Input.Key.F5},
            new ButtonData { Command = PersonTree.SaveCheckboxesCommand, Label = "Uložit filtr", Drawing = (Drawing)Application.Current.FindResource("DG_Save"), HasFeedBack = true}
        });
    }
}
