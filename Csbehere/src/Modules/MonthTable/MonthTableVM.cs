/*
 * Builds a monthly per-person statistics table for a WPF DataGrid. The constructor loads the
 * logged-in user's saved filter settings and checked people, then calls Compute. Compute queries
 * person statistics for the selected month, sorts them, and derives the grid columns from the
 * activities that are reported individually. PersonsView wraps the resulting list and shows only
 * people in CheckedPeople, and any change to that collection refreshes the view. Context buttons
 * rerun Compute, print the grid's current items and columns, and save the filter settings back to
 * the database.
 */
using Csbehere.CommonControls;
using Csbehere.Properties;
using Lantavex.Base;
using Lantavex.Base.Annotations;
using JalnoTro;
using CSBeHereEFPlus;
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;
using MilaLio.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Csbehere.Utils;
using Csbehere.Utils.Converters;

namespace Csbehere.Modules.MonthTable
{
    class MonthTableVM : INotifyPropertyChanged, IHasContextButtons
    {
        RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand
        {
            get {return _refreshCommand = _refreshCommand ?? new RelayCommand(Compute); }
        }


        private IEnumerable<ColumnDefAnc> _dynamiccolumns;

        public bool OrderByDuty { get; set; }

        /// <summary>
        /// Sort key for duty ordering: DAY sorts first (0), HALFDAY second (1), and every other
        /// reporting type last (2).
        /// </summary>
        private int ReportingTypeToOrder(ReportingType rt)
        {
            switch(rt)
            {
                case ReportingType.DAY:
                    return 0;
                case ReportingType.HALFDAY:
                    return 1;
                default:
                    return 2;
            }
        }


        public SuppressableObservableCollection<person> CheckedPeople { get; }

        /// <summary>
        /// Re-runs filterPeople over the current view whenever checked people are added, removed or
        /// replaced.
        /// </summary>
        private void CheckedPeopleChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            PersonsView.Refresh();
        }



        /// <summary>
        /// Each activity always gets a day-count column, and also gets a dates column when its
        /// presence mode reports days. Bindings index the personstat dictionaries by activityid, so
        /// one column serves every row.
        /// </summary>
        static IEnumerable<ColumnDefAnc> CreateActivityTemplates_Mid(activity act)
        {

            yield return new TextColumnDef($"{act.name}{Environment.NewLine}{Labels.PocetDni}", new Binding($"{nameof(personstat.activitydaycounts)}[{act.activityid}]"));

            if (act.presencemode.ReportDays())
            {
                yield return new TextColumnDef($"{act.name}{Environment.NewLine}{Labels.Datumy}", new Binding($"{nameof(personstat.activitydays)}[{act.activityid}]"));
            }
        }

        /// <summary>
        /// One totals column per activity, shown through TimeSpanHMSConverter.
        /// </summary>
        static ColumnDefAnc CreateActivityTemplate_End(activity act)
        {
            return new TextColumnDef($"{act.name}", new Binding($"{nameof(personstat.activitysums)}[{act.activityid}]") { Converter = new TimeSpanHMSConverter() });
        }

        public ICollectionView PersonsView { get; private set; }

        public DateTime SelectedMonth { get; set; } = DateTime.Today.StartOfMonth();

        void Compute()
        {
            var from = SelectedMonth;
            // Last day of the selected month: from 1 March, AddMonths(1) gives 1 April, and minus
            // one day gives 31 March.
            var to = from.AddMonths(1).AddDays(-1);

            // When the month reaches today, the range is clipped to yesterday, so it covers only
            // completed days. For a month entirely in the future, to ends up earlier than from.
            if (to >= DateTime.Today)
            {
                to = DateTime.Today.AddDays(-1);
            }

            using (var dc = new CsbehereDbContext())
            {
                // Sorting runs in memory after AsEnumerable, on boxed tuples compared component by
                // component. With OrderByDuty the key is (duty order, last name, first name),
                // otherwise (last name, first name).
                var persons =
                    from ps in PresenceUtils.computepersonstats(dc, @from, to, null).AsEnumerable()

                    let oA =
                        OrderByDuty
                        ? (object)new Tuple<int, string, string>(ReportingTypeToOrder(ps.personduty.reportingtype), ps.person.lastname, ps.person.firstname)
                        : (object)Tuple.Create(ps.person.lastname, ps.person.firstname)

                    orderby oA
                    select ps;


                // Materialized before the context is disposed. Each Compute wraps a new list in a
                // new default view and reattaches the filter.
                var localpersons = persons.ToList();

                PersonsView = CollectionViewSource.GetDefaultView(localpersons);
                PersonsView.Filter = filterPeople;

                // Ids of activities that have sums for at least one person this month. Persons
                // with null sums contribute nothing.
                var usedactivities = new HashSet<int>(
                    from p in localpersons
                    where p.activitysums != null
                    from g in p.activitysums.AsEnumerable()
                    select g.Key);

                // Keeps individually reported activities, ordered by name, that are either always
                // shown or used this month.
                var acts =
                    (
                        from a in dc.activities.OrderBy(a => a.name).AsEnumerable()
                        where a.presencemode.ReportIndividually()
                        where a.presencemode.IsAlways() || usedactivities.Contains(a.activityid)
                        select a
                    ).ToList();

                var columnsMid =
                    (from a in acts
                     from t in CreateActivityTemplates_Mid(a)
                     select t).ToList();

                // Middle columns are numbered consecutively from 3. The end columns keep whatever
                // index they were created with.
                for (int i = 0; i < columnsMid.Count; i++)
                {
                    columnsMid[i].index = 3 + i;
                }


                var columnsEnd =
                    (from a in acts
                     select CreateActivityTemplate_End(a)).ToList();


                // Mid columns come before all total columns, and the setter raises the change
                // notification.
                DynamicColumns = columnsMid.Concat(columnsEnd).ToList();
            }

            // PersonsView's setter raises no notification, so bindings are told here once the new
            // view is ready.
            OnPropertyChanged(nameof(PersonsView));
        }

        public IEnumerable<ColumnDefAnc> DynamicColumns
        {
            get => _dynamiccolumns;
            set
            {
                _dynamiccolumns = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Casts the item to personstat and keeps it only if its personid is in CheckedPeople. An
        /// empty CheckedPeople hides every row.
        /// </summary>
        bool filterPeople(object obj)
        {
            // po pridání sloupců a refreshi na ně výsledná delegate nebude volána
            // nicméně nebude to vadit protože k dalšímu refreshi přijde po změně označení osob
            return CheckedPeople.Any(cp => cp.personid == ((personstat)obj).person.personid);
        }

        public string TabTitle
        {
            get { return Labels.MesicniPrehledTabulka; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Keeps the grid for printing and builds the save command, enabled only while someone is
        /// logged in. Settings are then loaded in one context through futures. CheckedPeople must
        /// exist before Compute runs, because the view filter reads it.
        /// </summary>
        public MonthTableVM(DataGrid dg)
        {
            maindg = dg;
            

            SaveCheckboxesCommand = new RelayCommand<object>(o =>
            {
                using (var dc = new CsbehereDbContext())
                {
                    // Single throws if no person row matches the logged-in id.
                    var person = dc.persons.Single(p => p.personid == App.LoggedPersonId.Value);

                    person.checkboxes["MonthTableWithDutyOnly"] = OnlyWithDuty;
                    person.checkboxes["MonthTablePresentOnly"] = OnlyPresentPersons;
                    person.ints["MonthTableGroupingIndex"] = PersonGroupingIndex;

                    // Stores the checked people as nullable ids. A null entry in CheckedPeople is
                    // stored as a null id.
                    new PersonSettingsSetter(dc, App.LoggedPersonId.Value, "MonthTablePeople").SetPersons(
                        (from cp in CheckedPeople select (int?)cp?.personid).ToArray()
                        );

                    dc.SaveChanges();
                }
            }, o => App.LoggedPersonId.HasValue);

            using (var dc = new CsbehereDbContext())
            {
                var futurePersons = CSBeHereFutures.PersonSettingsPersonList(dc, App.LoggedPersonId, "MonthTablePeople").Future_Empty();
                var futureGroupingIndex = CSBeHereFutures.PreparePersonInt(dc, App.LoggedPersonId, "MonthTableGroupingIndex");
                var futureCheckboxes = CSBeHereFutures.PreparePersonCheckboxes(dc, App.LoggedPersonId, new[] { "MonthTableWithDutyOnly", "MonthTablePresentOnly" });

                // Settings that were never saved default to false and 0.
                OnlyWithDuty = futureCheckboxes["MonthTableWithDutyOnly"].GetValueOrDefault();
                OnlyPresentPersons = futureCheckboxes["MonthTablePresentOnly"].GetValueOrDefault();
                PersonGroupingIndex = futureGroupingIndex.Value().GetValueOrDefault();

                CheckedPeople = new SuppressableObservableCollection<person>(futurePersons.Value());
            }

            CheckedPeople.CollectionChanged += CheckedPeopleChanged;

            Compute();
        }

        public IEnumerable<ButtonData> ContextButtons => _contextButtons
            ?? (_contextButtons = new List<ButtonData>
            {
                new ButtonData
                {
                    // Bound to F5. It rebuilds the view and columns exactly like RefreshCommand.
                    Action = () =>
                    {
                        Compute();
                        OnPropertyChanged("Persons");
                    },
                    Label=Labels.Aktualizovat,
                    Drawing = (System.Windows.Media.Drawing)System.Windows.Application.Current.FindResource("DG_Refresh"),
                    Key = Key.F5
                },
                new ButtonData
                {
                    Action = this.PrintReport,
                    Label=Labels.Tisk,
                    Drawing = (System.Windows.Media.Drawing)System.Windows.Application.Current.FindResource("_085_printerDrawingGroup"),
                    Key = Key.P,
                    Modifiers = ModifierKeys.Control
                },
                new ButtonData
                {
                    Command=SaveCheckboxesCommand,
                    Label=Labels.UlozitFiltr,
                    Drawing = (System.Windows.Media.Drawing)System.Windows.Application.Current.FindResource("DG_Save"),
                    HasFeedBack = true
                }
            });

        private List<ButtonData> _contextButtons;





        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        DataGrid maindg;

        private void PrintReport()
        {
            var doc = DocumentManager.FindOrCreateDocument_DDC<GenericReportV>();
            // Prints the grid's ItemsSource through its default view, which is the same view that
            // PersonsView filters, together with the grid's current columns.
            doc.InitReport(DocumentManager.GetTitleOfDocumentWithVM(this), CollectionViewSource.GetDefaultView(maindg.ItemsSource), maindg.Columns.Select(c => new ColumnInfo(c)));
        }


        public bool OnlyWithDuty { get; set; }

        public bool OnlyPresentPersons { get; set; } = false;

        public int PersonGroupingIndex { get; set; }

        public ICommand SaveCheckboxesCommand { get; }
    }
}
