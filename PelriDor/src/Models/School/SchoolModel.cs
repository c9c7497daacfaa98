/*
 * Supplies select lists and person queries for activities in the school category. The model itself
 * lists those activities and picks a preselected one. Static helpers find people currently in an
 * activity who have not signalled since entering it, or today's signals from them since their last
 * state change. The nested model builds a grouped list of absent people and the activities they
 * can be moved to.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using JalnoTro;
using PelriDor.Extensions;
using MilaLio.Utils;
using CalteTo;

namespace PelriDor.Models.School
{
    public class SchoolModel
    {
        public int? SelectedActivity { get; }

        public List<SelectListItem> ActivitySelect { get; }

        public SchoolModel(int? selectedActivity)
        {
            using (var dbctx = new JalnoTro.CsbehereDbContext())
            {
                // The list is ordered by name, which sets the fallback below. For example, with
                // activities "Art" (5) and "Math" (3) and a requested id of 9, Art (5) is chosen.
                // A matching id is kept, and null results only when the category is empty.
                List<activity> activity4Display = (from x in dbctx.activities where x.actcatid == (int) ActivityCategory.School orderby x.name select x).ToList();

                // Vorausgewählte Aktivity finden
                if (activity4Display.Exists(a => a.activityid == selectedActivity))
                    SelectedActivity = selectedActivity;
                else if (activity4Display.Any())
                    SelectedActivity = activity4Display.First().activityid;
                else SelectedActivity = null;

                // Aktivitäten in Select umwandeln
                ActivitySelect = activity4Display.ConvertAll(a => new SelectListItem()
                {
                    Text = a.name,
                    Value = a.activityid.ToString(),
                    Selected = SelectedActivity == a.activityid
                });
            }
        }

        public static List<personstate> GetActivePersons(int? userID, int selectedActivity, CsbehereDbContext dbctx)
        {
            // The group and the signals are loaded eagerly, because the filter below reads the
            // signals in memory.
            var presentChildren = dbctx.GetVisiblePeople(userID).Where(p => p.activityid == selectedActivity)
                .Include(ps => ps.person.persongroup)
                .Include(ps => ps.person.signals)
                .OrderBy(x => x.lastname).ToList();

            // Drops a person whose most recent signal is newer than the start of the current
            // state, so only people who have not signalled since entering the activity remain. A
            // person with no signals stays, because no signal is newer than the start.
            presentChildren.RemoveAll(p => p.person.signals.Any(s => s.signaltime > p.fromtime));

            return presentChildren;
        }

        /// <summary>
        /// Results are appended in array order. Each part is sorted by last name, but the whole
        /// list is not re-sorted. An id listed twice adds its people twice.
        /// </summary>
        public static List<personstate> GetActivePersons(int? userID, int[] selectedActivities, CsbehereDbContext dbctx)
        {
            var presentChildren = new List<personstate>();

            selectedActivities.ForEach((int activtyid) =>
                presentChildren.AddRange(SchoolModel.GetActivePersons(userID, activtyid, dbctx))
            );

            return presentChildren;
        }

        public static List<signal> GetReadyPersons( int? userID, int selectedActivity )
        {
            using var dbctx = new JalnoTro.CsbehereDbContext();

            // The ids are taken into a local list, so the signal query below can test them in SQL.
            var presentChildren = dbctx.GetVisiblePeople( userID ).Where(p => p.activityid == selectedActivity )
                .Include( ps => ps.person ).ToList();

            // Signals are limited to those since midnight today and returned newest first.
            var presentpersonids = presentChildren.Select( c => c.personid ).ToList();
            // Alle gültigen Signale des heutigen Tages holen
            var todaysSignals = dbctx.signals.Where(s => s.personid.HasValue && presentpersonids.Contains(s.personid.Value) && s.signaltime >= DateTime.Today)
                .Include(s => s.person.persongroup)
                .Include(s => s.personkey).OrderByDescending(s => s.signaltime).ToList();

            // Clientseitig Signale herausfiltern, die nicht gültig sind
            todaysSignals.RemoveAll(s =>
            {
                // A signal is dropped when it is older than the start of its person's current
                // state. For example, a state starting at 10:00 drops a 9:30 signal and keeps one
                // at 10:15.
                var lastStateChange = presentChildren.Find(x => x.personid == s.personid)?.fromtime;

                // A signal with no matching person state is kept.
                if (!lastStateChange.HasValue) return false;

                return s.signaltime < lastStateChange;
            });

            return todaysSignals;
        }
        
        public class AddPresentModel
        {
            public AddPresentModel(int? userId, int? selectedActivity, bool onlyFromSelectedActivity)
            {
                OnlyFromSelectedActivity = true;

                OnlyFromSelectedActivity = onlyFromSelectedActivity;
               
                // Geben wir eine spezifische Aktivität an?
                AnyActivity = selectedActivity != null;

                // Only absent people are offered, because they are the ones who can be added as
                // present.
                using (var dbctx = new CsbehereDbContext())
                {
                    List<personstate> presentChildren;

                    // Abwesende Personen in einem Select anzeigen
                    if (OnlyFromSelectedActivity && AnyActivity)
                    {
                        // Filtering happens in memory after ToList. Only people whose
                        // stdactivities entry at index 1 matches the selected activity remain.
                        // Because an activity is given here, people with no entry at that index
                        // are left out.
                        presentChildren = dbctx.GetAbsentPeople2(userId).ToList().Where(p =>
                                (p.person.stdactivities[1] == null ? (selectedActivity == null) : p.person.stdactivities[1].activityid == selectedActivity)
                            ).OrderBy(x => x.persongroupid).ThenBy(x => x.lastname).ToList();
                    }
                    else
                    {
                        // Without an activity filter, every absent person visible to the user is
                        // listed.
                        presentChildren = dbctx.GetAbsentPeople2(userId)
                            .OrderBy(x => x.teamid).ThenBy(x => x.persongroupid).ToList();
                    }

                    var selectGroups = new List<SelectListGroup>();

                    var groups = dbctx.persongroups.ToList();

                    PersonSelect = presentChildren.ToList().ConvertAll(a =>
                    {
                        // People without a group are collected under "#".
                        string groupName = "#";

                        if (a.persongroupid.HasValue)
                            groupName = groups.Single(x => x.persongroupid == a.persongroupid).name;

                        // One SelectListGroup is created per name and reused, so all items of a
                        // group share the same instance.
                        if (!selectGroups.Exists(x => x.Name == groupName))
                            selectGroups.Add(new SelectListGroup()
                            {
                                Name = groupName
                            });

                        return new SelectListItem()
                        {
                            Text = a.lastname + " " + a.firstname,
                            Value = a.personid.ToString(),
                            Group = selectGroups.Single(x => x.Name == groupName)
                        };
                    });

                    // This final sort by group name and then by "lastname firstname" replaces the
                    // earlier query order, which only decides ties.
                    PersonSelect = PersonSelect.OrderBy(x => x.Group.Name).ThenBy(x => x.Text).ToList();

                    // Aktivitäten in Select umwandeln
                    List<activity> activities = (from x in dbctx.activities where x.actcatid == (int) ActivityCategory.School orderby x.name select x).ToList();

                    // When an activity is given it is left out, since people cannot be moved to
                    // the activity they are already in.
                    ActivityMoveSelect = activities.Where(x =>
                    {
                        if (!AnyActivity) return true;

                        return x.activityid != selectedActivity;
                    }).Select(a => new SelectListItem()
                    {
                        Text = a.name,
                        Value = a.activityid.ToString(),
                    }).ToList();
                }
            }

            public List<SelectListItem> PersonSelect { get; }

            public List<SelectListItem> ActivityMoveSelect { get; }

            public bool OnlyFromSelectedActivity { get; }

            /// <summary>
            /// True when a specific activity was passed in.
            /// </summary>
            public bool AnyActivity { get; }
        }
    }
}
