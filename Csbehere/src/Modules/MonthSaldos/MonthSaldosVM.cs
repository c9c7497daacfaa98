/*
 * Shows a per-person saldo overview for one month and lets the user store, delete and filter the
 * computed month sums. Compute loads person statistics for the selected month, sorts them, filters
 * them through CheckedPeople and builds extra grid columns from the activities. Saving, unsaving
 * and the close checks read the rows currently shown in the DataGrid given to the constructor, not
 * the persons field. Changing the month or the ordering first goes through AskForSave and then
 * empties the list, so the user must refresh again. The person filter and grouping index are
 * stored per logged-in person.
 */
using Lantavex.Base;
using Lantavex.UI.Desktop;
using JalnoTro;
using CSBeHereEFPlus;
using Csbehere.CommonControls;
using Csbehere.Properties;
using Csbehere.Utils;
using Csbehere.Utils.Converters;
using MilaLio.Utils;
using Microsoft.Reporting.WinForms;
using Lantavex.UI.Generic;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Z.EntityFramework.Plus;

namespace Csbehere.Modules.MonthSaldos
{
    /// <summary>
    /// Each save path stages changes through personstat.Save and then checks ChangeTracker to learn
    /// whether anything differs from the database.
    /// </summary>
    class MonthSaldosVM : Lantavex.Base.VMBase, IHasContextButtons, ICanClose
    {
        #region commands

        Lantavex.UI.Generic.RelayCommand _refreshCommand;
        public Lantavex.UI.Generic.RelayCommand RefreshCommand
        {
            // The command is created on first read and reused afterwards.
            get { return _refreshCommand ?? (_refreshCommand = new Lantavex.UI.Generic.RelayCommand(() => { Compute(); })); ; }
        }

        #endregion commands

        #region binings

        bool _orderByDuty;
        /// <summary>
        /// When AskForSave returns false the old value is kept; otherwise Clean empties the grid
        /// until Compute runs again.
        /// </summary>
        public bool OrderByDuty { get { return _orderByDuty; } set { if (AskForSave()) { _orderByDuty = value; Clean(); } } }

        public DateTime SelectedMonth { get { return selectedMonth; } set { if (AskForSave()) { selectedMonth = value; Clean(); } } }

        /// <summary>
        /// People whose rows pass the grid filter; any change here refreshes the view.
        /// </summary>
        public SuppressableObservableCollection<person> CheckedPeople { get; }

        /// <summary>
        /// Null until Compute runs and again after Clean.
        /// </summary>
        public IEnumerable<personstat> persons;
        public IEnumerable<personstat> Persons { get { return persons; } }

        /// <summary>
        /// Created in Compute; stays null before the first Compute.
        /// </summary>
        System.ComponentModel.ICollectionView _peopleView;

        IEnumerable<CommonControls.ColumnDefAnc> _dynamiccolumns;
        public IEnumerable<CommonControls.ColumnDefAnc> DynamicColumns { get { return _dynamiccolumns; } set { _dynamiccolumns = value; RaisePropertyChanged(nameof(DynamicColumns)); } }

        public string TabTitle { get { return Labels.MesicniPrehledSalda; } }

        public int PersonGroupingIndex { get; set; }

        public System.Windows.Input.ICommand SaveCommand { get; }

        #endregion bindings

        /// <summary>
        /// Key under which the checked people are stored in the person settings.
        /// </summary>
        const string lid_personsubsetchecked = "MonthSaldosPeople";
        const string lid_GroupingIndex = "MonthSaldosGroupingIndex";

        readonly System.Windows.Controls.DataGrid maindg;

        /// <summary>
        /// Starts at the first day of the current month.
        /// </summary>
        DateTime selectedMonth = Lantavex.Base.DateTimeExtensions.StartOfMonth(DateTime.Today);

        /// <summary>
        /// Loads the saved person filter and grouping index of the logged-in person; the grouping
        /// index falls back to 0 when none is stored.
        /// </summary>
        public MonthSaldosVM(System.Windows.Controls.DataGrid dg)
        {
            maindg = dg;
            using (var dbctx = new CsbehereDbContext())
            {
                var fpspl = dbctx.PersonSettingsPersonList(App.LoggedPersonId, lid_personsubsetchecked).Future_Empty();
                var fspi = dbctx.PreparePersonInt(App.LoggedPersonId, lid_GroupingIndex);

                PersonGroupingIndex = fspi.Value() ?? 0;

                CheckedPeople = new SuppressableObservableCollection<person>(fpspl.Value());
            }
            // The null check matters because no view exists before the first Compute.
            CheckedPeople.CollectionChanged += (s, e) => { _peopleView?.Refresh(); };

            SaveCommand = new RelayCommand(SaveMonthSums);
        }

        void Compute()
        {
            // When SelectedMonth is the first day of a month, totime is that month's last day,
            // e.g. day 30 for a 30-day month.
            var fromtime = SelectedMonth; var totime = fromtime.AddMonths(1).AddDays(-1);
            using (var mdb = new CsbehereDbContext())
            {
                var pss = PresenceUtils.computepersonstats(mdb, fromtime, totime, null);

                // Tuples compare item by item, so rows group by agn(reportingtype) first (CP 0, PZ
                // 1, any other 2), then by last and first name.
                if (OrderByDuty)
                    pss = pss.OrderBy(ps => Tuple.Create(agn(ps.personduty.reportingtype), ps.person.lastname, ps.person.firstname));
                else pss = pss.OrderBy(ps => Tuple.Create(ps.person.lastname, ps.person.firstname));

                // Materialized so the default view and its filter work on one fixed list.
                persons = pss.ToList();

                _peopleView = System.Windows.Data.CollectionViewSource.GetDefaultView(persons);
                // A row is visible only if its person id matches a checked person; with no checked
                // people every row is hidden.
                _peopleView.Filter = pps => CheckedPeople.Any(cp => cp.personid == ((personstat)pps).person.personid);

                // Ids of every activity that appears as a key in some person's activitysums;
                // people with null activitysums are skipped.
                var usedactivities = new HashSet<int>(persons.Where(p => p.activitysums != null).SelectMany(p => p.activitysums.AsEnumerable()).Select(g => g.Key));
                // The presencemode checks run in memory after AsEnumerable; an activity is kept if
                // it is reported individually and is either always shown or used this month.
                var activities =
                    mdb.activities.OrderBy(a => a.name).AsEnumerable()
                    .Where(a => a.presencemode.ReportIndividually() && (a.presencemode.IsAlways() || usedactivities.Contains(a.activityid))).ToList();
                {
                    // Day-count and dates columns come first and are numbered from 3 upward in
                    // order; the sum columns are appended after them without renumbering.
                    var dyncols = activities.SelectMany(a => ago(a)).ToList();
                    for (int i = 0; i < dyncols.Count; i++) dyncols[i].index = i + 3;
                    var acols =
                        activities
                        .Select(a => agp(a))
                        .ToList();
                    DynamicColumns = dyncols.Concat(acols).ToList();
                }
            }
            // Raised after DynamicColumns is set, so the grid has its columns when the rows
            // arrive.
            RaisePropertyChanged(nameof(Persons));
        }
        /// <summary>
        /// Drops the computed rows so nothing stale is shown for a changed month or ordering.
        /// </summary>
        void Clean() { persons = null; RaisePropertyChanged(nameof(Persons)); }
        #region IHasContextButtons Members
        /// <summary>
        /// Builds new button data and commands on each read.
        /// </summary>
        public IEnumerable<ButtonData> ContextButtons
        {
            get
            {
                // Stores the grouping index and the checked person ids for the logged-in person;
                // it can only run while a person is logged in, and Single throws unless exactly
                // one person has that id.
                var savefilterCmd = new RelayCommand(
                    () =>
                    {
                        using (var dbctx = new CsbehereDbContext())
                        {
                            dbctx.persons.Single(p => p.personid == App.LoggedPersonId.Value).ints[lid_GroupingIndex] = PersonGroupingIndex;
                            new PersonSettingsSetter(dbctx, App.LoggedPersonId.Value, lid_personsubsetchecked).SetPersons(CheckedPeople.Select(cp => cp?.personid).ToArray());
                            dbctx.SaveChanges();
                        }
                    },
                    () => App.LoggedPersonId.HasValue);
                // Buttons in order: refresh (F5), print (Ctrl+P), save filter, save saldos
                // (Ctrl+S), cancel saving.
                return new ButtonData[]
                {
                    new ButtonData
                    {
                        Action=()=>{Compute();},
                        Label=Labels.Aktualizovat,
                        Drawing=(System.Windows.Media.Drawing)System.Windows.Application.Current.FindResource("DG_Refresh"),
                        Key=System.Windows.Input.Key.F5,
                    },
                    new ButtonData
                    {
                        Action=()=>{PrintReport();},
                        Label=Labels.Tisk,
                        Drawing=(System.Windows.Media.Drawing)System.Windows.Application.Current.FindResource("_085_printerDrawingGroup"),
                        Key=System.Windows.Input.Key.P,Modifiers=System.Windows.Input.ModifierKeys.Control,
                    },
                    new ButtonData
                    {
                        Command=savefilterCmd,
                        Label=Labels.UlozitFiltr,
                        Drawing=(System.Windows.Media.Drawing)System.Windows.Application.Current.FindResource("DG_Save"),
                        HasFeedBack=true,
                    },
                    new ButtonData
                    {
                        Command=SaveCommand,
                        Label=Labels.UlozitSalda,
                        Drawing=(System.Windows.Media.Drawing)System.Windows.Application.Current.FindResource("DG_Save"),
                        HasFeedBack=true,
                        Key=System.Windows.Input.Key.S,Modifiers=System.Windows.Input.ModifierKeys.Control,
                    },
                    new ButtonData
                    {
                        Action=UnsaveMonthSums,
                        Label=Labels.ZrusitUlozeni,
                        Image=(System.Windows.Media.ImageSource)System.Windows.Application.Current.FindResource("_272_crossDrawingImage"),
                        HasFeedBack=true,
                    },
                };
            }
        }
        #endregion
        #region ContextButtons implementation

        /// <summary>
        /// The report gets the grid's current view and its columns, so it prints what the grid
        /// shows, filter included.
        /// </summary>
        void PrintReport()
        {
            var gr = DocumentManager.FindOrCreateDocument_DDC<GenericReportV>();
            gr.InitReport(DocumentManager.GetTitleOfDocumentWithVM(this), System.Windows.Data.CollectionViewSource.GetDefaultView(maindg.ItemsSource), maindg.Columns.Select(c => new ColumnInfo(c)));
        }
        /// <summary>
        /// A row counts as unsavable when it has end minutes but no start minutes and no
        /// nextworksum.
        /// </summary>
        IEnumerable<personstat> UnsavableSaldos() => System.Windows.Data.CollectionViewSource.GetDefaultView(maindg.Items).Cast<personstat>().Where(ps => !ps.startminutes.HasValue && ps.endminutes.HasValue && (object)ps.nextworksum == null);
        /// <summary>
        /// Only stages changes in dbctx; callers decide whether to call SaveChanges.
        /// </summary>
        void SaveToContext(CsbehereDbContext dbctx)
        {
            foreach (personstat ps in System.Windows.Data.CollectionViewSource.GetDefaultView(maindg.Items).Cast<personstat>())
            {
                ps.Save(dbctx);
            }
        }

        /// <summary>
        /// True when no shown row ends after the current time; otherwise the user must confirm
        /// saving a month that has not ended.
        /// </summary>
        bool EnsureMonthOK() => !System.Windows.Data.CollectionViewSource.GetDefaultView(maindg.Items).Cast<personstat>().Any(ps => ps.enddateplus1 > DateTime.Now) || MessageBox.Show(Labels.MesicNeskoncilUlozitSalda, Labels.Potvrzeni, MessageBoxButton.YesNo) == MessageBoxResult.Yes;
        /// <summary>
        /// Checks run in order: no rows, then unsavable rows (naming the first one), then an
        /// unfinished month; only then are the rows saved and recomputed.
        /// </summary>
        void SaveMonthSums()
        {
            if (!System.Windows.Data.CollectionViewSource.GetDefaultView(maindg.Items).Cast<personstat>().Any())
            { MessageBox.Show(Labels.ZadneSaldo); return; }
            var unsaveable = UnsavableSaldos();
            if (unsaveable.Any())
            { MessageBox.Show(string.Format(Labels.ChybiPocatecniSaldoPro, unsaveable.First().person.firstnamelastname)); return; }

            if (!EnsureMonthOK())
                return;

            using (var dbctx = new CsbehereDbContext())
            {
                SaveToContext(dbctx); dbctx.SaveChanges();
            }
            Compute();
        }

        /// <summary>
        /// Returns true when the caller may go on. With unsavable rows, Yes goes on without saving;
        /// otherwise Yes saves after the month check, No discards, and Cancel keeps the current
        /// state.
        /// </summary>
        bool AskForSave()
        {
            var unsaveable = UnsavableSaldos();
            if (unsaveable.Any())
            {
                return MessageBox.Show(string.Format(Labels.ChybiSaldoPro_BezUlozeni, unsaveable.First().person.firstnamelastname), Labels.Chyba, MessageBoxButton.YesNo, MessageBoxImage.Hand) == MessageBoxResult.Yes;
            }
            using (var dbctx = new CsbehereDbContext())
            {
                SaveToContext(dbctx);
                if (!dbctx.ChangeTracker.HasChanges()) return true;
                switch (MessageBox.Show(Labels.UlozitSpoctenaZadanaSalda, Labels.APP_Save, MessageBoxButton.YesNoCancel, MessageBoxImage.Question))
                {
                    case MessageBoxResult.Yes:
                        if (!EnsureMonthOK()) return false;
                        dbctx.SaveChanges();
                        return true;
                    case MessageBoxResult.No:
                        return true;
                    default:
                        return false;
                }
            }
        }

        #endregion ContextButtons implementation

        #region ICanClose Members

        /// <summary>
        /// Refuse when a row cannot be saved, Remind when staging finds unsaved differences, Accept
        /// otherwise.
        /// </summary>
        CanCloseState ICanClose.CanClose()
        {
            if (UnsavableSaldos().Any()) return CanCloseState.Refuse;
            using (var dbctx = new CsbehereDbContext())
            {
                SaveToContext(dbctx);
                if (dbctx.ChangeTracker.HasChanges()) return CanCloseState.Remind;
                else return CanCloseState.Accept;
            }
        }
        /// <summary>
        /// Like AskForSave, but it only asks whether to drop unsaved changes and never saves.
        /// </summary>
        bool ICanClose.AskIfCanClose()
        {
            var unsaveable = UnsavableSaldos();
            if (unsaveable.Any())
            {
                return MessageBox.Show(string.Format(Labels.ChybiSaldoPro_BezUlozeni, unsaveable.First().person.firstnamelastname), Labels.Chyba, MessageBoxButton.YesNo, MessageBoxImage.Hand) == MessageBoxResult.Yes;
            }
            using (var dbctx = new CsbehereDbContext())
            {
                SaveToContext(dbctx);
                if (dbctx.ChangeTracker.HasChanges())
                {
                    return MessageBox.Show(Labels.SpoctenaZadanaSaldaNeulozena_Opustit, Labels.ZahoditZmeny, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes;
                }
                else return true;
            }
        }
        /// <summary>
        /// Closing with saving uses the same checks and prompts as the save button.
        /// </summary>
        void ICanClose.Save_MakeClosable() { SaveMonthSums(); }

        public string TitleForSaveChangesDialog { get { return TabTitle; } }

        #endregion ICanClose Members


        /// <summary>
        /// The distinct start dates of the shown rows are reduced with SingleOrNull; when that
        /// yields no value, the not-found message is shown.
        /// </summary>
        void UnsaveMonthSums()
        {
            var vcs = System.Windows.Data.CollectionViewSource.GetDefaultView(maindg.Items).Cast<personstat>().ToList();
            var startdate = vcs.Select(ps => ps.startdate).Distinct().SingleOrNull();
            if (startdate.HasValue)
            {
                var duties = vcs.Select(ps => ps.personduty.persondutyid).ToList();

                using (var dbctx = new CsbehereDbContext())
                {
                    // Includes stored sums from startdate onward, so sums of later months for the
                    // same duties are deleted too.
                    var qpdmws =
                        dbctx.persondutymonthworksums.Where(pdmws => duties.Contains(pdmws.persondutyid) && pdmws.month >= startdate);
                    // Each counted duty has at least one matching row, so the row count below
                    // cannot be smaller.
                    var numdutiessums = qpdmws.Select(pdmws => pdmws.persondutyid).Distinct().Count();
                    if (numdutiessums > 0)
                    {
                        var numsumstodelete = qpdmws.Count();
                        if (numsumstodelete < numdutiessums) throw new ApplicationException("too few sums to delete, fewer than duties?!");
                        if (MessageBox.Show(string.Format(Labels.OpravduZrusitUlozeniSald, numsumstodelete, numdutiessums), Labels.Potvrzeni, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                        {
                            // Z.EntityFramework.Plus Delete runs as a batch statement in the
                            // database without SaveChanges; Compute then reloads the rows.
                            qpdmws.Delete();
                            Compute();
                        }
                    }
                    else MessageBox.Show(Labels.SaldaNenalezena);
                }
            }
            else MessageBox.Show(Labels.SaldaNenalezena);
        }
        #region lookups

        /// <summary>
        /// Gives the sort rank for a reporting type: CP 0, PZ 1, any other 2.
        /// </summary>
        internal static int agn(ReportingType rt) => rt == ReportingType.CP ? 0 : rt == ReportingType.PZ ? 1 : 2;

        /// <summary>
        /// Always yields a day-count column and adds a dates column when the mode reports days; the
        /// bindings index personstat's collections by activity id and are one-way.
        /// </summary>
        internal static IEnumerable<CommonControls.ColumnDefAnc> ago(activity act)
        {
            yield return new CommonControls.TextColumnDef(act.name + Environment.NewLine + Labels.PocetDni, new System.Windows.Data.Binding(nameof(personstat.activitydaycounts) + $"[{act.activityid}]") { Mode = System.Windows.Data.BindingMode.OneWay });
            if (act.presencemode.ReportDays())
                yield return new CommonControls.TextColumnDef(act.name + Environment.NewLine + Labels.Datumy, new System.Windows.Data.Binding(nameof(personstat.activitydays) + $"[{act.activityid}]") { Mode = System.Windows.Data.BindingMode.OneWay });
        }
        /// <summary>
        /// The binding reads the activity's entry in activitysums by activity id and shows it
        /// through TimeSpanHMSConverter.
        /// </summary>
        internal static CommonControls.ColumnDefAnc agp(activity act) => new CommonControls.TextColumnDef(act.name, new System.Windows.Data.Binding(nameof(personstat.activitysums) + $"[{act.activityid}]") { Mode = System.Windows.Data.BindingMode.OneWay, Converter = new TimeSpanHMSConverter() });


        #endregion lookups
    }
}
