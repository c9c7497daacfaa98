/*
 * Keeps a month overview of presence for a chosen set of people, one month at a time. The
 * constructor loads the logged-in person's saved filter (people list, grouping index, two
 * checkboxes) from the database, then builds a PresenceGridVM for those people over the selected
 * month. Compute rebuilds that grid whenever the people collection changes or the refresh command
 * runs, and assigning Data notifies the view. The save command writes the current filter back for
 * the logged-in person. The authorize command opens an unauthorized-presence document for the same
 * month and people.
 */
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Windows.Media;
using System.Linq;
using System;
using Lantavex.Base;
using Lantavex.Base.Annotations;
using JalnoTro;
using Csbehere.SpecificControls;
using MilaLio.Data;
using Csbehere.CommonControls;
using static CSBeHereEFPlus.CSBeHereFutures;
using System.Collections.Generic;
using System.Windows;
using CSBeHereEFPlus;
using Csbehere.Modules.UnauthorizedPresence;
using Csbehere.Properties;

namespace Csbehere.Modules.MonthOverview
{
    internal sealed class MonthOverviewVM : INotifyPropertyChanged, IHasContextButtons
    {
        private DateTime _selectedMonth;
        private PresenceGridVM _data;
        private IEnumerable<ButtonData> _contextButtons;

        public DateTime SelectedDate
        {
            get { return _selectedMonth; }
            set
            {
                // Only the first day of a month is accepted, so a value such as the 15th throws;
                // assigning the current value raises no change notification.
                if (value.Day != 1)
                    throw new InvalidOperationException("Not the first day of month");
                if (_selectedMonth != value)
                {
                    _selectedMonth = value;
                    OnPropertyChanged();
                }
            }
        }
        public SuppressableObservableCollection<person> CheckedPeople { get; }

        public PresenceGridVM Data
        {
            get { return _data; }
            set
            {
                // Notifies on every assignment without comparing values, so each Compute call
                // pushes its new grid to the view.
                _data = value;
                OnPropertyChanged();
            }
        }

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public MonthOverviewVM()
        {
            // Must run before Compute, which reads SelectedDate; StartOfMonth yields day 1, which
            // passes the setter's check.
            SelectedDate = DateTime.Today.StartOfMonth();

            RefreshCommand = new RelayCommand(Compute);

            using (var context = new CsbehereDbContext())
            {
                // All three settings are read inside the using block through Value() and the
                // indexer, so they are resolved before the context is disposed.
                var bz = CSBeHereFutures.PersonSettingsPersonList(context, App.LoggedPersonId, "MonthOverviewPeople").Future_Empty();
                var bh2 = CSBeHereFutures.PreparePersonInt(context, App.LoggedPersonId, "MonthOverviewGroupingIndex");
                var bz2 = CSBeHereFutures.PreparePersonCheckboxes(context, App.LoggedPersonId, new[] { "MonthOverviewWithDutyOnly", "MonthOverviewPresentOnly" });

                // GetValueOrDefault turns a missing setting into false here and into 0 for the
                // grouping index.
                OnlyWithDuty = bz2["MonthOverviewWithDutyOnly"].GetValueOrDefault();
                OnlyPresentPersons = bz2["MonthOverviewPresentOnly"].GetValueOrDefault();
                PersonGroupingIndex = bh2.Value().GetValueOrDefault();

                // Created before the CollectionChanged subscription below, so filling it with the
                // saved people does not trigger Compute once per item.
                CheckedPeople = new SuppressableObservableCollection<person>(bz.Value());
            }

            SaveCheckboxesCommand = new RelayCommand(() =>
            {
                using (var context = new CsbehereDbContext())
                {
                    // Single throws unless exactly one person matches; the command can only
                    // execute while App.LoggedPersonId is not null, so Value is available when it
                    // runs through the command.
                    var person = context.persons.Single(p => p.personid == App.LoggedPersonId.Value);
                    person.checkboxes["MonthOverviewWithDutyOnly"] = OnlyWithDuty;
                    person.checkboxes["MonthOverviewPresentOnly"] = OnlyPresentPersons;
                    person.ints["MonthOverviewGroupingIndex"] = PersonGroupingIndex;
                    // The null-conditional maps a null entry to a null id in the saved list.
                    new PersonSettingsSetter(context, App.LoggedPersonId.Value, "MonthOverviewPeople").SetPersons(CheckedPeople.Select(cp => cp?.personid).ToArray());
                    context.SaveChanges();
                }
            }, () => App.LoggedPersonId != null);
            
            AuthorizeAllCommand = new RelayCommand(() =>
            {
                DoAuthorizeAll();
            });

            // Any add, remove or reset of the checked people rebuilds the grid, and the explicit
            // call then builds the first grid.
            CheckedPeople.CollectionChanged += (s, e) => Compute();
            Compute();
        }
        
        private void Compute()
        {
            // The interval runs from the first of the selected month to the first of the next, for
            // example 1 March to 1 April.
            Data = new PresenceGridVM(CheckedPeople.Select(p => p.personid).ToArray(), new Interval(SelectedDate.StartOfMonth(), SelectedDate.StartOfMonth().AddMonths(1)));
        }

        private void DoAuthorizeAll()
        {
            // Passes the same month bounds and people as Compute, so the document covers what the
            // grid shows.
            DocumentManager.FindOrCreateDocument_EDC<UnauthorizedPresenceV, UnauthorizedPresenceVM>(
                    () => new UnauthorizedPresenceVM(SelectedDate.StartOfMonth(), SelectedDate.StartOfMonth().AddMonths(1), CheckedPeople.Select(p => p.personid))
                );
        }
        
        public string TabTitle { get { return Labels.TAB_MONTH_View; } }

        /// <summary>
        /// Built on first access and cached; FindResource throws if a drawing key is not found.
        /// </summary>
        public IEnumerable<ButtonData> ContextButtons => _contextButtons ?? (_contextButtons = new[]
        {
            new ButtonData { Command = RefreshCommand, Label = Labels.Aktualizovat, Drawing = (DrawingGroup)Application.Current.FindResource("DG_Refresh"), Key = Key.F5 },
            new ButtonData { Command = SaveCheckboxesCommand, Label = Labels.UlozitFiltr, Drawing = (Drawing)Application.Current.FindResource("DG_Save"), HasFeedBack = true },
            new ButtonData { Command = AuthorizeAllCommand, Label = Labels.NeautorizovanePrezence, Drawing = (Drawing)Application.Current.FindResource("_274_checkmark2DrawingGroup") },
        });
        
        public ICommand RefreshCommand { get; }
        /// <summary>
        /// Plain auto-properties with no change notification; here they are only set from saved
        /// settings and read by the save command.
        /// </summary>
        public bool OnlyWithDuty { get; set; }

        public bool OnlyPresentPersons { get; set; }
        public int PersonGroupingIndex { get; set; }
        public ICommand SaveCheckboxesCommand { get; private set; }
        private ICommand AuthorizeAllCommand { get; set; }
    }
}
