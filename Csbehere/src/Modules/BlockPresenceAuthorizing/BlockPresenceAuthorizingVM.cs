/*
 * Lists the people whose vacations the logged-in user may edit, one row per person and one column
 * per day from FromDate to ToDate inclusive. Compute reloads the rows from the database and
 * CreateDayColumns rebuilds the column templates, and a change to either date runs both. Rows are
 * shown only for people checked in PersonTree and, optionally, only when they contain
 * non-authorized presence. The filter is rerun when those inputs change, and a
 * PresenceAuthorizedNotification triggers a full reload.
 */
using Lantavex.Base;
using Lantavex.UI.Desktop;
using JalnoTro;
using Csbehere.Data.Other;
using Csbehere.Main;
using Csbehere.Modules.MonthOverview;
using Csbehere.Modules.UnauthorizedPresence;
using Csbehere.Properties;
using Csbehere.SpecificControls;
using Csbehere.Utils;
using MilaLio;
using MilaLio.Data;
using MilaLio.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace Csbehere.Modules.BlockPresenceAuthorizing {
	class BlockPresenceAuthorizingVM : VMBase, IHasContextButtons {
		DateTime _fromdate = DateTime.Today;
		DateTime _todate = DateTime.Today.AddMonths(1);
		bool onlyRowsWithNonauthorized = true;
		IEnumerable<ButtonData> _contextButtons;

		public PersonGroupByTreeVM PersonTree { get; }

		public DateTime FromDate {
			get => _fromdate;
			// SetProperty returns true only for a real change, so setting the same date does not
			// reload.
			set { if (SetProperty(ref _fromdate, value)) { Compute(); CreateDayColumns(); } }
		}
		public DateTime ToDate {
			get => _todate;
			set { if (SetProperty(ref _todate, value)) { Compute(); CreateDayColumns(); } }
		}
        public IEnumerable<Tuple<string, DataTemplate>> DayColumns { get; private set; }
        public ICollectionView PeopleFiltered { get; private set; }

        public BlockPresenceAuthorizingVM () {
			// PersonTree must exist before Compute, because assigning the filter there runs
			// FilterPeople, which reads PersonTree.CheckedPeople.
			CreateDayColumns();
			PersonTree = new PersonGroupByTreeVM(null, null, null, null, person.VacationCanBeEditedBy_Expression(App.LoggedPersonId), true, false, true);
			PersonTree.CheckedPeople.CollectionChanged += CheckedPeopleChanged;
			Compute();

			Messenger<PresenceAuthorizedNotification>.Register(_ => Compute());
        }

		void Compute () {
			using (var context = new CsbehereDbContext()) {
				var people = context.persons.Where(person.VacationCanBeEditedBy_Expression(App.LoggedPersonId)).ToList();
				// Adding one day makes ToDate itself fall inside the range: From 1 Mar and To 31
				// Mar give an interval ending at 1 Apr.
				var pc = new PresenceComputer(context, FromDate, ToDate.AddDays(1), null);

                var holidays = PresenceGridUtils.FindHolidayPresence(pc);

                // Each call creates a new view, so the filter below has to be attached again.
                // SingleOrDefault throws if the holiday list holds two entries for the same
                // person.
                PeopleFiltered = CollectionViewSource.GetDefaultView(people.OrderBy(pd => pd.lastname).ThenBy(pd => pd.firstname)
 					.Select(p => new PersonMonth(p, new Interval(FromDate, ToDate.AddDays(1)), Enumerable.Empty<PersonPresence>(),
						holidays.SingleOrDefault(h => h.Person.personid == p.personid)?.Presence ?? Enumerable.Empty<PersonPresence>(),
						null, null, null, new WeakAction(Compute), pc.personshifts[p.personid].ToList())));
				PeopleFiltered.Filter = FilterPeople;
				RaisePropertyChanged(nameof(PeopleFiltered));
			}
		}

		void CreateDayColumns () {
			var ret = new List<Tuple<string, DataTemplate>>();
			int n = 0;
			// The loop includes both ends, and n indexes PersonDays: 1 Mar to 3 Mar gives three
			// columns bound to PersonDays[0], [1] and [2]. If FromDate is after ToDate, no columns
			// are built.
			for (var day = FromDate; day <= ToDate; day = day.AddDays(1)) {
				var hostTreeNode = new FrameworkElementFactory(typeof(PersonDayVisualHost));

				hostTreeNode.SetBinding(FrameworkElement.DataContextProperty, new Binding($"{nameof(PersonMonth.PersonDays)}[{n}]"));
				hostTreeNode.SetValue(FrameworkElement.WidthProperty, 72.0);
				hostTreeNode.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);

				ret.Add(new Tuple<string, DataTemplate>(day.ToShortDateString(),
					new DataTemplate(typeof(PersonDayVM)) { VisualTree = hostTreeNode }));

				n++;
			}

			DayColumns = ret;
			RaisePropertyChanged(nameof(DayColumns));
		}

		void CheckedPeopleChanged (object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
			// Only the filter is rerun; the data is not reloaded.
			PeopleFiltered.Refresh();
		}

		bool FilterPeople (object obj) {
			var pm = (PersonMonth)obj;
			// The non-authorized check applies only while OnlyRowsWithNonauthorized is true.
			return PersonTree.CheckedPeople.Any(cp => cp.personid == pm.Person.personid) &&
				(!OnlyRowsWithNonauthorized || pm.ContainsNonAuthorized());
		}

		void ShowFilteredTable () {
			// Enumerating the view yields only the rows that pass the filter, so the table gets
			// the vacations of the visible rows.
			var personmonths = ((IEnumerable)PeopleFiltered).Cast<PersonMonth>().ToList();
			var vacs = personmonths.SelectMany(pm => pm.PersonHolidays).Select(ph => ph.Vacation).WhereNotNull().Select(ph => ph.vacationid).ToList();

			DocumentManager.FindOrCreateDocument_EDC<UnauthorizedPresenceV, UnauthorizedPresenceVM>(() =>
				new UnauthorizedPresenceVM(null, v => vacs.Contains(v.vacationid), null));
        }

        void ShowCompleteTable() {
			List<int> vacs;
			using (var context = new CsbehereDbContext()) {
				// Unlike the filtered table, this ignores the checked people and the date range.
				// It takes every unauthorized vacation (presauthid null) that ends today or later.
				vacs = context.persons.Where(person.VacationCanBeEditedBy_Expression(App.LoggedPersonId))
					.SelectMany(p => p.personduties).SelectMany(pd => pd.vacations)
					.Where(v => v.presauthid == null && v.dateto >= DateTime.Today)
					.Select(v => v.vacationid).ToList();

				DocumentManager.FindOrCreateDocument_EDC<UnauthorizedPresenceV, UnauthorizedPresenceVM>(() =>
					new UnauthorizedPresenceVM(null, v => vacs.Contains(v.vacationid), null));
			}
		}

		/// <summary>
		/// The buttons are built on first access and then reused.
		/// </summary>
		public IEnumerable<ButtonData> ContextButtons => _contextButtons ?? (_contextButtons = new[] {
				new ButtonData { Action = Compute, Label = Labels.Aktualizovat, Drawing = (Drawing)Application.Current.FindResource("DG_Refresh"), Key = Key.F5 },
				new ButtonData {
					Action = ShowFilteredTable,
					Label = "Tabulka - filtrované",
					Image = (ImageSource)Application.Current.FindResource("_369_tableDrawingImage")
				}, new ButtonData {
					Action = ShowCompleteTable,
					Label = "Tabulka - všechny",
					Image = (ImageSource)Application.Current.FindResource("_369_tableDrawingImage")
				}
			});

		public bool OnlyRowsWithNonauthorized {
			get => onlyRowsWithNonauthorized;
			// A change refreshes the filter over the rows already loaded and does not call
			// Compute.
			set { if (SetProperty(ref onlyRowsWithNonauthorized, value)) PeopleFiltered.Refresh(); }
		}

	}
}
