/*
 * Edits one team through the generic item view model base and its database context. The
 * constructor loads roundings, week schedules and advanced schedules so the All* lists, which read
 * the context's local caches, have entries. People, roles and activities are offered as lazily
 * built checklists over all rows, paired with the team's own collections. Saving clears the
 * checklists' change flags. Switching the shift model clears whichever schedule id the new model
 * does not use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using Lantavex.UI.Generic;
using JalnoTro;
using Csbehere.Utils;
using Lantavex.UI.Desktop;
using Csbehere.Properties;
using Csbehere.Modules.Settings;
using Csbehere.Modules.AdvancedSchedules;
using System.Windows.Controls;

namespace Csbehere.Modules.Teams
{
    public class TeamVM : ItemVMBase<team>
    {
        /// <summary>
        /// Returns the live local collection, so entities loaded or added in the context appear
        /// without rebuilding the list.
        /// </summary>
        public ICollection<worktimerounding> AllWorktimeRoundings{
            get{
                return dbctx.worktimeroundings.Local;
            }
        }
        /// <summary>
        /// Sorted by name on every read, giving a new sequence each time instead of the live
        /// collection.
        /// </summary>
        public IEnumerable<weekschedule> AllWeekSchedules{
            get {
                return dbctx.weekschedules.Local.OrderBy(ws =>ws.name);
            }
        }
        public ICollection<advancedschedule> AllAdvancedSchedules{
            get{
                return dbctx.advancedschedules.Local;
            }
        }

        private ItemsAndChecked<person> _teamPeople;
        public ItemsAndChecked<person> TeamPeople{
            get{
                // Built once per view model, on first read, from all persons paired with the
                // team's persons; CurrentItem must already be set by then.
                if (_teamPeople==null)_teamPeople=new ItemsAndChecked<person>(dbctx.persons.ToList(),CurrentItem.persons);
                return _teamPeople;
            }
        }

        private ItemsAndChecked<role> _teamRole;

        public ItemsAndChecked<role> TeamRole
        {
            get
            {
                return _teamRole ?? (_teamRole = new ItemsAndChecked<role>(dbctx.roles.OrderBy(r=>r.name).ToList(), CurrentItem.roles));
            }
        }

        
        private ItemsAndChecked<activity> _teamActivities;
        public ItemsAndChecked<activity> TeamActivities{
            get{
                if (_teamActivities==null)_teamActivities=new ItemsAndChecked<activity>(dbctx.activities.ToList(),CurrentItem.activities);
                return _teamActivities;
            }
        }

        private RelayCommand<ItemAndChecked<person>> _addPerson;
        public RelayCommand<ItemAndChecked<person>> AddPerson{
            get{
                return _addPerson??(_addPerson=new RelayCommand<ItemAndChecked<person>>(o=>o.Checked=true));
            }
        }

        public bool CanMakeGroupRequired
        {
            get
            {
                // Allowed when the requirement is already on or no member lacks a group, so it can
                // always be switched off but only switched on once every member has a group.
                return CurrentItem.requiresgroup || !CurrentItem.persons.Any(p => p.persongroupid == null);
            }
        }

        public string MembersMissingGroup
        {
            get
            {
                // Names at most two members without a group, using the nick when the full name is
                // blank, then counts the rest: five such members give two names and " a 3 další",
                // the longer word form is used only above four, and non-empty text is wrapped in
                // parentheses.
                string descr = "";
                descr +=
                    string.Join(
                        ", ",
                        CurrentItem.persons.Where(p => p.persongroupid == null)
                            .Take(2)
                            .Select(p => string.IsNullOrWhiteSpace(p.firstnamelastname) ? p.nick : p.firstnamelastname));
                
                var plus_another = CurrentItem.persons.Where(p => p.persongroupid == null).Skip(2).Count();
                if (plus_another>0) descr += string.Format(plus_another > 4 ? " a {0} dalších" : " a {0} další",plus_another);
                return descr=="" ? "" : "(" + descr + ")";
            }
        }
        public TeamVM()
        {
            dbctx.worktimeroundings.Load();
            dbctx.weekschedules.Load();
            dbctx.advancedschedules.Load();
        }
        protected override team CreateNewItem()
        {
            // New teams start with the weekly shift model and are shown on the dashboard.
            var newTeam = base.CreateNewItem();
            newTeam.teamshiftmodelid = TeamShiftModel.By_week;
            newTeam.showindashboard = true;
            return newTeam;
        }

        public override string TabTitle
        {
            get
            {
                return string.Format("{0}: {1}", Application.Current.FindResource("Label_team"), CurrentItem.name);
            }
        }
        protected override bool Validate()
        {
            // Checks stop at the first failure, each showing its own message box: base validation,
            // then an empty name, then a missing worktime rounding.
            if (!base.Validate()) return false;
            if (CurrentItem.name == "")
            {
                MessageBox.Show("Pole Název je povinné.");
                return false;
            }
            if (CurrentItem.worktimerounding == null)
            {
                MessageBox.Show("Pole Zaokrouhlování pracovní doby je povinné.");
                return false;
            }
            return true;
        }

        protected override bool Save()
        {
            // Flags are cleared only after a successful base save, so a failed save leaves the
            // checklists marked as changed; reading these properties here also builds any
            // checklist not built yet.
            if (base.Save())
            {
                TeamActivities.ItemChangedFlag = false;
                TeamRole.ItemChangedFlag = false;
                TeamPeople.ItemChangedFlag = false;
                return true;
            }
            return false;
        }

        protected override void CurrentItemPropertyChanged(object sender,PropertyChangedEventArgs e)
        {
            // Pokud se změní nastavení plánu (směny všichni/po/pro ty, kdo mají plán), tak se vyhodí
            // id jejich plánu a zůstává nastavení.
            if (e.PropertyName == "teamshiftmodelid")
            {
                // By_week clears both schedule ids, For_all keeps only the week schedule and
                // Advanced keeps only the advanced schedule; No_model and any unknown value throw.
                switch (CurrentItem.teamshiftmodelid)
                {
                    case TeamShiftModel.No_model:
                        throw new Exception("bad team shift model");
                    case TeamShiftModel.By_week:
                        CurrentItem.weekscheduleid = null;
                        CurrentItem.advancedscheduleid = null;
                        break;
                    case TeamShiftModel.For_all:
                        CurrentItem.advancedscheduleid = null;
                        break;
                    case TeamShiftModel.Advanced:
                        CurrentItem.weekscheduleid = null;
                        break;
                    default:
                        throw new Exception("bad teamshiftmodel");
                }
            }
        }
    }
}
