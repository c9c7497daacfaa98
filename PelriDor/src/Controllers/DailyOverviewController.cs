/*
 * Serves a daily overview page to signed-in users who pass the DayOverview authorization check.
 * The full page reads the saved date, filter flags and selected team ids from session keys, then
 * loads the teams of the persons visible to the user. Each team is marked checked if its id is
 * among the saved selections. The presence partial is built by DailyOverviewPresence either from
 * the session alone or from filter values sent by the client, and both paths render the same
 * "Presence" view.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using JalnoTro;
using PelriDor.Models.DailyOverview;
using PelriDor.Extensions.CsAuthentication;
using Newtonsoft.Json;
using MilaLio.Utils;

namespace PelriDor.Controllers
{
    [CsAuthorize("DayOverview")]
    public class DailyOverviewController : Controller
    {
        public DailyOverviewController()
            : base()
        {
        }//конструктор

        public ActionResult DailyOverview()
        {
            Session["CurrentPage"] = WebConst.DailyOverview; // запоминаем текущую страницу

            // Calling Value on an empty user id throws, so these actions rely on a user id being
            // in the session.
            int userID = Session.UserID().Value;
            var date = Session.TryGetDate("DOD", default, DateTime.Now);

            ViewBag.OnlyEmployed = Session.TryGetChecked("DOE");
            ViewBag.OnlyPresnet = Session.TryGetChecked("DOP");
            ViewBag.All = Session.TryGetChecked("DOA");
            
            List<int> selectedTeams = Session.TryGetIntArray("DOT", null, Array.Empty<int>()).ToList();

            using (CsbehereDbContext context = new CsbehereDbContext())
            {
                // DistinctBy keeps one visible person per team, so the list the view receives has
                // one entry per distinct team.
                var list = context.GetVisiblePersons(userID)
                    .DistinctBy(vp => vp.team)
                    .Select(x => x.team)
                    .ToList();

                // Keys are team ids, so two distinct team entries sharing a teamid would make Add
                // throw.
                Dictionary<int, string> teams = new Dictionary<int, string>(list.Count);

                foreach (var item in list)
                {
                    // For example, if the session key DOT holds [3], team 3 maps to "checked" and
                    // team 5 maps to an empty string.
                    if (selectedTeams.Contains(item.teamid))
                    {
                        teams.Add(item.teamid, "checked");
                    }
                    else
                    {
                        teams.Add(item.teamid, string.Empty);                                          
                    }                    
                }
                
                ViewBag.Teams = teams;
                
                return View(list);
            }            
        }//DailyOverview

        public ActionResult Presence()
        {
            var model = new DailyOverviewPresence(Session.UserID().Value, Session); 

            return PartialView("Presence", model);
        }//Presence

        public ActionResult PresenceFilter(string selectDate, bool onlyEmployed = false, bool onlyPresnet = false, bool selectAll = false, params int[] team)
        {
            int userID  = Session.UserID().Value;

            // Replaces a null team array with an empty one, so the model always receives an array.
            if(team == null)
            {
                team = new int[0];                
            }

            // Only the day.month.year format parses; a null or differently formatted value falls
            // back to the current local time.
            if (!DateTime.TryParseExact(selectDate, "dd.MM.yyyy", CultureInfo.InvariantCulture
                                    , DateTimeStyles.None, out var date))
            {
                date = DateTime.Now;
            }

            var model = new DailyOverviewPresence(userID, Session, date, onlyEmployed, onlyPresnet, selectAll, team);

            return PartialView("Presence", model);
        }//PresenceFilter

    }//DailyOverviewController
}//PelriDor.Controllers
