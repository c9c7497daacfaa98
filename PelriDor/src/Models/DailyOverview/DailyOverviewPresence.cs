/*
 * Builds the daily presence overview for one day and the people visible to the given person.
 * Filter values are resolved through session helpers, then narrowed step by step on a people
 * query. Presence, pauses and holidays are computed for the one-day window. A visualizer turns
 * them into per-day rows and the activities it shows. Every other activity, ordered by name,
 * becomes the remaining choice list.
 */
using JalnoTro;
using PelriDor.Extensions;
using PelriDor.Extensions.CsAuthentication;
using MilaLio;
using MilaLio.Data;
using MilaLio.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace PelriDor.Models.DailyOverview
{
    public class DailyOverviewPresence
    {
        // Input from view
        public bool OnlyEmployed { get; }
        public bool OnlyPresent { get; }
        public bool SelectAll { get; }
        public DateTime SelectDate { get; }

        // Output generated in this class
        public List<activity> ShowedActivities { get; }
        public List<activity> OtherActivities { get; }
        public List<PresenceVisualizer.Day> Rows { get; }

        /// <summary>
        /// Passes null for every filter and team, so all values come from the session helpers; the
        /// date helper falls back to the current time.
        /// </summary>
        public DailyOverviewPresence(int personid, HttpSessionStateBase session) : this(personid, session, null, null, null, null, null)
        {
        }

        /// <summary>
        /// Each filter property is resolved before the database work, because the queries below
        /// read them.
        /// </summary>
        public DailyOverviewPresence(int personid, HttpSessionStateBase session, DateTime? selectDate, bool? onlyEmployed, bool? onlyPresnet, bool? selectAll, params int[] team)
        {
            // Übernahme der Filterwerte aus der UI
            SelectDate = session.TryGetDate("DOD", selectDate, DateTime.Now);
            OnlyEmployed = session.TryGetBool("DOE", onlyEmployed);
            OnlyPresent = session.TryGetBool("DOP", onlyPresnet);
            SelectAll = session.TryGetBool("DOA", selectAll);
            var Team = session.TryGetIntArray("DOT", team).ToList();

            // The context is disposed when the constructor ends, so every query, including the one
            // handed to the visualizer, must run inside the constructor.
            using var db = new CsbehereDbContext();

            // Filter anlegen
            var filteredPersonsQuery = db.GetVisiblePeople(personid);
            // Each filter returns a new query, so the order of these calls only shapes the final
            // query.
            filteredPersonsQuery = filteredPersonsQuery.FilterEmployed(OnlyEmployed);
            filteredPersonsQuery = filteredPersonsQuery.FilterPresent(OnlyPresent);
            filteredPersonsQuery = filteredPersonsQuery.FilterTeam(Team, SelectAll);

            // Filter anwenden
            var filteredpersonIDs = filteredPersonsQuery.Select(p => p.personid).ToArray();
            // The window runs from SelectDate to one day later, e.g. a SelectDate of 9:00 gives a
            // window ending at 9:00 on the next day.
            var presenceComputer = new PresenceComputer(db, SelectDate, SelectDate.AddDays(1), filteredpersonIDs);
            var presences = PresenceUtils.FindPresenceAndPauses(presenceComputer);
            var holidays = PresenceGridUtils.FindHolidayPresence(presenceComputer);

            var visualizer = new PresenceVisualizer(SelectDate, filteredPersonsQuery, presences, holidays);

            var activities = visualizer?.ShowedActivities;
            activities.RemoveAll(x => x == null);
            // Activities that share a colour collapse to the first one met, so the legend shows
            // one entry per colour.
            activities = activities.DistinctBy(x => x.color).ToList();

            // Select possible choices for the presence view (not grouped)
            var posssibleActivities = db.activities.OrderBy(si => si.name).ToList();
            // Activities already shown are excluded, so no activity appears in both lists.
            OtherActivities = posssibleActivities.Except(activities).ToList();
            ShowedActivities = activities;

            Rows = visualizer.Days; // For view
        }
    }
}
