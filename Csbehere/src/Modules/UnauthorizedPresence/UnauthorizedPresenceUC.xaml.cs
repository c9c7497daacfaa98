/*
 * Lists work-time changes and vacations that still lack a presence authorization, and lets the
 * user authorize the selected rows or all visible rows. The constructor loads both sets through
 * one owned DbContext, builds the sets of people the logged user may change, and builds a person
 * tree whose checked people drive the default-view filters of both grids. Each authorization asks
 * for confirmation, calls TestAndAuthorizePresences, reloads the affected entities and broadcasts
 * a PresenceAuthorizedNotification with the authorized ids. Dispose releases the context, so the
 * entities stay usable only until then.
 */
using JalnoTro;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using JalnoTro;
using Lantavex.Base;
using Lantavex.UI.Generic;
using Csbehere.SpecificControls;
using Csbehere.Utils;
using System.Data.Entity;

namespace Csbehere.Modules.UnauthorizedPresence
{
    internal sealed class UnauthorizedPresenceVM : BaseModel, IDisposable, Lantavex.UI.Desktop.IHasContextButtons
    {
        #region Commands
        /// <summary>
        /// Executes with the selected grid items and authorizes only those still pending. It can
        /// execute only when at least one selected change is pending and every pending one belongs
        /// to a person in PassPresenceChangablePeople.
        /// </summary>
        RelayCommand<System.Collections.IList> _authorizeWtcsCommand;
        public RelayCommand<System.Collections.IList> AuthorizeWtcsCommand
        {
            get
            {
                return _authorizeWtcsCommand ?? (_authorizeWtcsCommand = new RelayCommand<System.Collections.IList>(
                    o => authorizeWtc(((IEnumerable)o).OfType<worktimechange>().Where(w => w.presauthid == null)),
                    o => o != null && ((IEnumerable)o).OfType<worktimechange>().Any(wtc => wtc.presauthid == null) && !((IEnumerable)o).OfType<worktimechange>().Any(w => w.presauthid == null && !PassPresenceChangablePeople.Contains(w.personid.NotNullFK()))));
            }
        }
        /// <summary>
        /// Person ids whose work-time changes the logged user may authorize; every person id when
        /// nobody is logged in.
        /// </summary>
        private readonly HashSet<int> PassPresenceChangablePeople;
        /// <summary>
        /// Same pattern as the work-time command, except that a null BlockPresenceChangablePeople
        /// lifts the per-person restriction.
        /// </summary>
        RelayCommand<System.Collections.IList> _authorizeVacationsCommand;
        public RelayCommand<System.Collections.IList> AuthorizeVacationsCommand
        {
            get
            {
                return _authorizeVacationsCommand ?? (_authorizeVacationsCommand = new RelayCommand<System.Collections.IList>(
                    o => authorizeVacations(((IEnumerable)o).OfType<vacation>().Where(vac => vac.presauthid == null)),
                    o => o != null && ((IEnumerable)o).OfType<vacation>().Any(vac => vac.presauthid == null) && (BlockPresenceChangablePeople == null || !((IEnumerable)o).OfType<vacation>().Any(v => v.presauthid == null && !BlockPresenceChangablePeople.Contains(v.personduty.personid.NotNullFK())))));
            }
        }
        /// <summary>
        /// Null when nobody is logged in, which the vacation can-execute check reads as "no
        /// restriction".
        /// </summary>
        private readonly HashSet<int> BlockPresenceChangablePeople;

        #endregion Commands

        /// <summary>
        /// Owned by this view model and disposed in Dispose; it also tracks the loaded entities so
        /// that Reload can refresh them after authorization.
        /// </summary>
        private readonly CsbehereDbContext _ctx;

        /// <summary>
        /// A null worktimechangefilter skips loading work-time changes entirely and leaves
        /// WorkTimeChanges null, which collapses its grid row through the layout properties below.
        /// A null people means no person restriction.
        /// </summary>
        public UnauthorizedPresenceVM(Expression<Func<worktimechange, bool>> worktimechangefilter, Expression<Func<vacation, bool>> vacationfilter, IEnumerable<int> people)
        {
            _ctx = new CsbehereDbContext();
            var personids = people == null ? null : people.MakeNullable().ToList();
            // Both queries keep only rows whose presauthid is null, that is, rows still pending.
            if (worktimechangefilter != null)
            {
                WorkTimeChanges = _ctx.worktimechanges
                    .Where(worktimechangefilter)
                    .Where(personids == null ? (Expression<Func<worktimechange, bool>>)(_ => true) : w => personids.Contains(w.personid))
                    .Where(w => w.presauthid == null)
                    .Include(w => w.presauth.person)
                    .Include(w => w.person1)
                    .Include(w => w.person2)
                    .Include(w => w.area)
                    .Include(w => w.activity)
                    .OrderByDescending(w => w.madeat).ToList();
            }
            // Loaded from the context, so the query runs once here and the command checks use the
            // in-memory set.
            if (App.LoggedPersonId != null)
                PassPresenceChangablePeople = new HashSet<int>(_ctx.GetPersonsWithChangablePassPresence(App.LoggedPersonId.Value).Select(rp => rp.relatedpersonid));
            else
                PassPresenceChangablePeople = new HashSet<int>(_ctx.persons.Select(p => p.personid));
            Vacations = _ctx.vacations
                .Where(vacationfilter)
                .Where(personids == null ? (Expression<Func<vacation, bool>>)(_ => true) : v => personids.Contains(v.personduty.personid))
                .Where(v => v.presauthid == null)
                .Include(v => v.personduty)
                .Include(v => v.personduty.person)
                .Include(v => v.activity)
                .Include(v => v.lastchangedbyperson)
                .ToList();
            if (App.LoggedPersonId != null)
                BlockPresenceChangablePeople = new HashSet<int>(_ctx.GetPersonIdsWithChangableBlockPresence(App.LoggedPersonId.Value));
            else
                BlockPresenceChangablePeople = null;

            // The ?? binds looser than Union: when people is given, the tree offers exactly those
            // ids; otherwise it offers the union of the people in the loaded work-time changes and
            // vacations.
            var treepersonids = (people ?? (WorkTimeChanges?.Select(wtc => wtc.personid.NotNullFK()) ?? Enumerable.Empty<int>()).Union(Vacations.Select(v => v.personduty.personid.NotNullFK()))).ToList();
            PersonTree = new PersonGroupByTreeVM(null, null, null, null,
                p => treepersonids.Contains(p.personid), false, false, true);
            // Checking or unchecking people refreshes both views, which reapplies FilterWtc and
            // FilterVacations.
            PersonTree.CheckedPeople.CollectionChanged += checkedPeople_CollectionChanged;
            // The grids show the default views, so the filters go there: only checked people's
            // pending rows are listed.
            if (WorkTimeChanges != null)
                CollectionViewSource.GetDefaultView(WorkTimeChanges).Filter = FilterWtc;
            CollectionViewSource.GetDefaultView(Vacations).Filter = FilterVacations;
        }

        /// <summary>
        /// Selects rows overlapping the range. For example, with from = 1st and to = 10th, a change
        /// starting on the 5th with no end matches, and a vacation from the 9th to the 12th matches
        /// because 9th &lt; 10th and 1st &lt;= 12th.
        /// </summary>
        public UnauthorizedPresenceVM(DateTime from, DateTime to, IEnumerable<int> people)
            : this(w => w.startdatetime < to && (w.enddatetime == null || w.enddatetime > from),
                   v => v.datefrom < to && from <= v.dateto,
                   people)
        { }

        public Csbehere.SpecificControls.PersonGroupByTreeVM PersonTree { get; }
        public IEnumerable<worktimechange> WorkTimeChanges { get; set; }
        public IEnumerable<vacation> Vacations { get; }

        /// <summary>
        /// Receives only pending changes from AuthorizeWtcsCommand. A single change gets a question
        /// naming the person and times, with the end part left empty for an open-ended change;
        /// several changes get a question with the count.
        /// </summary>
        void authorizeWtc(IEnumerable<worktimechange> wtcs)
        {
            string q;
            if (wtcs.Count() == 1)
            {
                var dovalue = wtcs.First().enddatetime == null ? "" : string.Format(Properties.Labels.Do_Parametru, wtcs.First().enddatetime);
                q = string.Format(Properties.Labels.OpravduPotvrditPrezenciOdDo, wtcs.First().person2.firstnamelastname, wtcs.First().startdatetime, dovalue);
            }
            else
                q = string.Format(Properties.Labels.OpravduPotvrditVsechnyPrezence, wtcs.Count());
            if (MessageBox.Show(q, Properties.Labels.PotvrzeniZmenyPracDoby, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                var wtcids = wtcs.Select(wtc => wtc.worktimechangeid).ToArray();
                // The empty array means no vacations are authorized in this call.
                _ctx.TestAndAuthorizePresences(wtcids, new int[0], App.LoggedPersonId);
                // Reloading pulls the stored state, such as presauthid, back into the tracked
                // entities, so later can-execute checks and filters see the authorization.
                foreach (var wtc in wtcs)
                    _ctx.Entry(wtc).Reload();
                // Other listeners learn which work-time changes were authorized; the vacation id
                // array is empty here.
                Messenger<PresenceAuthorizedNotification>.Send(new PresenceAuthorizedNotification(wtcids, new int[0]));
            }
        }
        /// <summary>
        /// Mirrors authorizeWtc for vacations, with dates shown in short date form in the
        /// single-row question.
        /// </summary>
        void authorizeVacations(IEnumerable<vacation> vacations)
        {
            string q;
            if (vacations.Count() == 1)
                q = string.Format(Properties.Labels.OpravduPotvrditBlokovouPrezenci, vacations.First().personduty.person.firstnamelastname, vacations.First().datefrom.ToShortDateString(), vacations.First().dateto.ToShortDateString());
            else
                q = string.Format(Properties.Labels.OpravduPotvrditVsechnyBlokovePrezence, vacations.Count());
            if (MessageBox.Show(q, Properties.Labels.PotvrzeniZmenyPracDoby, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                var vacationids = vacations.Select(wtc => wtc.vacationid).ToArray();
                _ctx.TestAndAuthorizePresences(new int[0], vacationids, App.LoggedPersonId);
                foreach (var vac in vacations)
                    _ctx.Entry(vac).Reload();
                Messenger<PresenceAuthorizedNotification>.Send(new PresenceAuthorizedNotification(new int[0], vacationids));
            }
        }
        void checkedPeople_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (WorkTimeChanges != null)
                System.Windows.Data.CollectionViewSource.GetDefaultView(WorkTimeChanges).Refresh();
            System.Windows.Data.CollectionViewSource.GetDefaultView(Vacations).Refresh();
        }

        public void Dispose()
        {
            _ctx.Dispose();
        }

        public IEnumerable<Lantavex.UI.Desktop.ButtonData> ContextButtons =>
            new[] { new Lantavex.UI.Desktop.ButtonData { Action = DoAuthorizeAll, 
                Label = Properties.Labels.AutorizujVse,
                Drawing = (System.Windows.Media.Drawing)App.Current.FindResource("_274_checkmark2DrawingGroup")
            } };

        /// <summary>
        /// Works from the default views, so it authorizes only pending rows that pass the current
        /// person filter, not every loaded row. When none remain, an information message is shown
        /// instead of the confirmation.
        /// </summary>
        void DoAuthorizeAll()
        {
            var wtcs = WorkTimeChanges == null ? new List<worktimechange>() : CollectionViewSource.GetDefaultView(WorkTimeChanges).Cast<worktimechange>().Where(wtc => wtc.presauthid == null).ToList();
            var vacs = CollectionViewSource.GetDefaultView(Vacations).Cast<vacation>().Where(v => v.presauthid == null).ToList();
            var count = wtcs.Count + vacs.Count;
            if (count > 0)
            {
                var result = MessageBox.Show(string.Format(Properties.Labels.PotvrditVsechnyPrezence, count), Properties.Labels.PotvrzeniZmenyPracDoby,
                        MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    var wtcids = wtcs.Select(wtc => wtc.worktimechangeid).ToArray();
                    var vacids = vacs.Select(v => v.vacationid).ToArray();

                    // Both kinds go in one call, and one notification then carries both id arrays.
                    _ctx.TestAndAuthorizePresences(wtcids, vacids, App.LoggedPersonId);
                    foreach (var wtc in wtcs)
                        _ctx.Entry(wtc).Reload();
                    foreach (var vac in vacs)
                        _ctx.Entry(vac).Reload();
                    Messenger<PresenceAuthorizedNotification>.Send(new PresenceAuthorizedNotification(wtcids, vacids));
                }
            }
            else
                MessageBox.Show(Properties.Labels.ZadnaNeautorizovanaPrezence);
        }
        #region IFitlerable
        /// <summary>
        /// A row is shown only when its person is checked in the tree and its presauth is null; a
        /// new predicate is created on each get.
        /// </summary>
        public Predicate<object> FilterWtc
        {
            get
            {
                return obj =>
                {
                    worktimechange wtc = (worktimechange)obj;
                    return PersonTree.CheckedPeople.Any(cp => cp.personid == wtc.personid && wtc.presauth == null);
                };
            }
        }

        public Predicate<object> FilterVacations
        {
            get
            {
                return obj =>
                {
                    var vac = (vacation)obj;
                    // Matches on the vacation's personduty person, since a vacation reaches its
                    // person through personduty.
                    return PersonTree.CheckedPeople.Any(cp => cp.personid == vac.personduty.personid && vac.presauth == null);
                };
            }
        }
        #endregion IFitlerable

        public string TabTitle => Properties.Labels.NeautorizovanePodklady;

        /// <summary>
        /// The layout properties hide the work-time change grid and its splitter when no work-time
        /// changes were loaded: height, minimum height and splitter all become zero.
        /// </summary>
        public double WorkTimeChangesMinHeight
        {
            get
            {
                return WorkTimeChanges == null ? 0 : 20;
            }
        }

        public System.Windows.GridLength WorkTimeChangesHeight
        {
            get
            {
                if (WorkTimeChanges != null)
                    return new GridLength(1, GridUnitType.Star);
                return new GridLength(0, GridUnitType.Pixel);
            }
        }

        public System.Windows.GridLength SplitterHeight
        {
            get
            {
                return new GridLength(WorkTimeChanges == null ? 0 : 5, GridUnitType.Pixel);
            }
        }
    }
    /// <summary>
    /// Either array may be empty when only one kind of row was authorized.
    /// </summary>
    class PresenceAuthorizedNotification
    {
        public PresenceAuthorizedNotification(int[] wtcids, int[] vacids)
        {
            Wtcids = wtcids;
            Vacids = vacids;
        }
        public int[] Wtcids { get; }
        public int[] Vacids { get; }
    }
}
