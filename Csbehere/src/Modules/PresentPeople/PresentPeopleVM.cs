/*
 * Lists the person states of the people visible to the logged person who are currently in an area,
 * meaning toareaid is set. The rows are filtered in the view to the checked people, and at the
 * start every visible person is checked. Whenever Prehled is replaced, the PropertyChanged handler
 * attaches the filter to the new list's view. Any change to CheckedPeople refreshes that view. The
 * extra print button passes only the rows that pass the filter, in view order, to a report
 * document.
 */
using Csbehere.commoncs;
using Csbehere.CommonControls;
using JalnoTro;
using Z.EntityFramework.Plus;
using Lantavex.UI.Desktop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using CSBeHereEFPlus;
using Lantavex.UI;
using Csbehere.Utils;
using Lantavex.Base;
using System.Data.Entity;

namespace Csbehere.Modules.PresentPeople
{
    class PresentPeopleVM : ListingVMBase<personstate>
    {
        public PresentPeopleVM(DataGrid maingrid) : base(maingrid)
        {
            using (var ctx = new CsbehereDbContext())
            {
                // Starts with every visible person checked, so the filter hides nothing at first.
                CheckedPeople = new SuppressableObservableCollection<person>(ctx.GetVisiblePersons(App.LoggedPersonId));
            }
            CheckedPeople.CollectionChanged += (s,e) => { CollectionViewSource.GetDefaultView(Prehled).Refresh(); };
            // Each computation gives a new list, so its default view gets the person filter again.
            PropertyChanged += (s, e) => { if (e.PropertyName == nameof(Prehled) && Prehled != null) CollectionViewSource.GetDefaultView(Prehled).Filter = FilterPeople; };
            DoZobrazit();
        }
        /// <summary>
        /// The futures batch the teams, groups, terminal buttons, terminals and devices with the
        /// states query, so those related rows are loaded in the same round trip.
        /// </summary>
        protected override List<personstate> spocti()
        {
            using (var ctx = new CsbehereDbContext())
            {
                ctx.teams.Future();
                ctx.persongroups.Future();
                ctx.terminal_buttons.Future();
                ctx.terminals.Future();
                ctx.authentdevices.Future();
                var ff =
                    from p in ctx.GetVisiblePersons(App.LoggedPersonId)
                    select p.personstate into ps
                    where ps.toareaid.HasValue
                    select ps;
                return ff.Include(ps=>ps.person).Future().ToList();
            }
        }
        public override IEnumerable<ButtonData> ContextButtons => base.ContextButtons.Concat(new[]
        {
            new ButtonData { Action=TiskPoTridach, Image=App.Current.FindResource("_085_printerDrawingImage") as System.Windows.Media.ImageSource, Label=Csbehere.Properties.Labels.TiskPoTridach }
        });
        public bool OnlyWithDuty { get; set; } = false;
        public bool OnlyPresentPersons { get; set; } = false;
        public int PersonGroupingIndex { get; set; } = 0;
        public SuppressableObservableCollection<person> CheckedPeople { get; }

        /// <summary>
        /// Reuses an existing report document or creates one, then gives it the rows the filtered
        /// view currently shows.
        /// </summary>
        private void TiskPoTridach()
        {
            DocumentManager.FindOrCreateDocument_DDC<PresentPeopleRV>(prv =>
            {
                prv.SetPeople(CollectionViewSource.GetDefaultView(Prehled).Cast<personstate>());
            });
        }
        /// <summary>
        /// Keeps a row only when its personid belongs to a checked person, so an empty
        /// CheckedPeople hides all rows.
        /// </summary>
        public Predicate<object> FilterPeople => new Predicate<object>(obj => 
            CheckedPeople.Any(cp => cp.personid==((personstate)obj).personid));
    }
}
