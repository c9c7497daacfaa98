/*
 * Runs the after-school club screen, where staff choose an activity, add children to it, move
 * children between activities and record departures. The selected activity lives in the
 * CSBHschoolSelectActivity cookie, which SetActivity and Index write for one year. AddPresent,
 * MovePresent and SchoolLeave read that cookie to know which activity they act on. Each recorded
 * change is one setpresence call with state 1 and a reason text. AddPresent and MovePresent
 * re-render the same AddPresent partial after their changes.
 */
using System.Collections.Generic;
using System.Net;
using System.Web;
using System.Web.Mvc;
using JalnoTro;
using PelriDor.Extensions;
using PelriDor.Extensions.CsAuthentication;
using PelriDor.Models.School;

namespace PelriDor.Controllers
{
    [CsAuthorize("Druzina")]
    public class SchoolController : Controller
    {
        public ActionResult Index()
        {
            var rawActCookieVal = Request.Cookies["CSBHschoolSelectActivity"]?.Value;
            // A missing or non-numeric cookie yields null, which leaves SchoolModel to choose the
            // activity.
            int? persistedActivity = int.TryParse(rawActCookieVal, out var n) ? (int?)n : null;
            var parsedCheckOnlyFromActivity = Request.Cookies["CSBHschoolCheckOnlyFromActivity"]?.Value;
            if (!bool.TryParse(parsedCheckOnlyFromActivity, out var checkActivity))
            {
                checkActivity = true;
            }

            SchoolModel school = new SchoolModel(persistedActivity);
            // The cookie is rewritten with the activity the model settled on, so each visit
            // refreshes its one-year expiry and keeps it in line with what the page shows.
            var activityCookie = new HttpCookie("CSBHschoolSelectActivity")
            {
                Value = school.SelectedActivity.ToString()
            };
            Response.Cookies.Set(activityCookie);
            Response.Cookies["CSBHschoolSelectActivity"].Expires = System.DateTime.Now.AddYears(1);

            return View(school);
        }

        [HttpPost]
        public ActionResult SchoolLeave(int presenceUserID)
        {
            int? userID = Session.UserID();

            // If the cookie is missing or not a number, activity stays 0.
            int.TryParse(Request.Cookies["CSBHschoolSelectActivity"]?.Value, out int activity);
            List<int> presencesIDs = new List<int>();
            // Negative ids are commands: -1 releases everyone GetReadyPersons returns for the
            // activity, and -2 everyone GetActivePersons returns. A positive id releases that one
            // person. Zero or any other negative value leaves the list empty, so nothing is
            // written.
            switch (presenceUserID)
            {
                case -1:
                    presencesIDs = SchoolModel.GetReadyPersons(userID, activity).ConvertAll(x => x.person.personid);
                    break;
                case -2:
                    using (var dbc = new CsbehereDbContext())
                    {
                        presencesIDs = SchoolModel.GetActivePersons(userID, activity, dbc).ConvertAll(x => x.personid);
                    }
                    break;
                default:
                    // leave single person
                    if (presenceUserID > 0)
                    {
                        presencesIDs = new List<int>();
                        presencesIDs.Add(presenceUserID);
                    }
                    break;
            }

            using (var dbc = new CsbehereDbContext())
            {
                foreach (var presenceId in presencesIDs)
                {
                    dbc.setpresence(
                        UserID: userID, 
                        personid: presenceId, 
                        when: System.DateTime.Now, 
                        state: 1, 
                        reason: "Ruční odchod z družiny (web)");
                }
            }
            // The response is 200 whether or not anyone was released.
            return new HttpStatusCodeResult(HttpStatusCode.OK);
        }

        [HttpPost]
        public ActionResult SetActivity(int activityId)
        {
            // Only the cookie changes here; pages pick up the new activity on their next request.
            var activityCookie = new HttpCookie("CSBHschoolSelectActivity")
            {
                Value = activityId.ToString()
            };
            Response.Cookies.Set(activityCookie);
            Response.Cookies["CSBHschoolSelectActivity"].Expires = System.DateTime.Now.AddYears(1);

            return new HttpStatusCodeResult(HttpStatusCode.OK);
        }

        public ActionResult AddPresent(bool? onlyFromActivity, params int[] personsId)
        {
            var userID = Session.UserID();
            var rawActCookieVal = Request.Cookies["CSBHschoolSelectActivity"]?.Value;
            // Without a selected activity, no presence is written and the model gets a null
            // activity.
            if (int.TryParse(rawActCookieVal, out int selected))
            {
                // An explicit onlyFromActivity value is saved for a year. When the value is
                // absent, it is read from the cookie and defaults to true if the cookie is missing
                // or unreadable.
                if (onlyFromActivity != null)
                {
                    var onlyFromActivityCookie = new HttpCookie("CSBHschoolCheckOnlyFromActivity");
                    onlyFromActivityCookie.Value = onlyFromActivity.ToString();
                    Response.Cookies.Set(onlyFromActivityCookie);
                    Response.Cookies["CSBHschoolCheckOnlyFromActivity"].Expires = System.DateTime.Now.AddYears(1);
                }
                else
                {
                    if (bool.TryParse(Request.Cookies["CSBHschoolCheckOnlyFromActivity"]?.Value, out bool res))
                    {
                        onlyFromActivity = res;
                    }
                    else
                    {
                        onlyFromActivity = true;
                    }
                }
                if (personsId != null)
                {
                    using (var dbc = new CsbehereDbContext())
                    {
                        foreach (var persId in personsId)
                        {
                            // Each listed person is marked present in the selected activity at the
                            // current time.
                            dbc.setpresence(
                                UserID: userID, 
                                personid: persId, 
                                activityid: selected, 
                                when: System.DateTime.Now, 
                                state: 1, 
                                reason: "Add presence");
                        }
                    }
                }

                var model = new SchoolModel.AddPresentModel(userID, selected, onlyFromActivity.Value);
                return PartialView(WebConst.School.AddPresent, model);
            }
            else
            {
                // In this branch an unreadable cookie gives false, unlike the true default above.
                bool.TryParse(Request.Cookies["CSBHschoolCheckOnlyFromActivity"]?.Value, out bool only);

                var model = new SchoolModel.AddPresentModel(userID, null, only);
                return PartialView(WebConst.School.AddPresent, model);
            }
        }

        public ActionResult MovePresent(params int[] originActivities)
        {
            var userID = Session.UserID();
            // A missing or unreadable cookie gives false here as well.
            bool.TryParse(Request.Cookies["CSBHschoolCheckOnlyFromActivity"]?.Value, out bool only);
            if (int.TryParse(Request.Cookies["CSBHschoolSelectActivity"]?.Value, out int selected))
            {
                if (originActivities != null)
                {
                    using (var dbc = new CsbehereDbContext())
                    {
                        // Every child GetActivePersons finds in the origin activities gets a new
                        // presence in the selected activity, which moves them there.
                        SchoolModel.GetActivePersons(userID, originActivities, dbc)
                        .ForEach(children => dbc.setpresence(
                            UserID: userID, 
                            personid: children.personid, 
                            activityid: selected, 
                            when: System.DateTime.Now, 
                            state: 1, 
                            reason: "Change activity"));
                    }
                }
                var model = new SchoolModel.AddPresentModel(userID, selected, only);
                return PartialView(WebConst.School.AddPresent, model);
            }

            // With no selected activity, nothing is moved and the partial is built without an
            // activity.
            var model2 = new SchoolModel.AddPresentModel(userID, null, only);
            return PartialView(WebConst.School.AddPresent, model2);
        }
    }
}
