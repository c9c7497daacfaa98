/*
 * Builds the dashboard and school partial views for the logged-in user. Every action except
 * RenderLeavedSchool reads the user id through Session.UserID(), which fills the session from the
 * membership user the first time it is needed. The three school actions read the selected activity
 * from the "CSBHschoolSelectActivity" cookie. RenderReadySchool also refreshes the list of ready
 * ids kept in the session, and compares against it to decide whether to raise a notification.
 */
using System;
using System.Web;
using System.Web.Mvc;

using Csbehere;
using Csbehere.Utils;
using JalnoTro;
using PelriDor.Extensions.CsAuthentication;
using PelriDor.Models.School;
using MilaLio.Utils;
using PelriDor.Models.ActivityVMs;

namespace PelriDor.Controllers
{
    public class ActivityController : Controller
    {
        [CsAuthorize("Dashboard")]
        public ActionResult WriteAllActivities()
        {
            return View();
        }

        [CsAuthorize("Dashboard")]
        public PartialViewResult AbsentPeople(bool? employed, int? groupId)
        {
            // .Value throws InvalidOperationException when the session holds no user id, which
            // happens when Set found no logged-in membership user.
            return PartialView(new AbsentAndPresentPeopleVM(Session.UserID().Value, employed, groupId, AbsentAndPresentPeopleVM.Type.Absent));
        }

        [CsAuthorize("Dashboard")]
        public PartialViewResult PresentPeople(bool? employed, int? groupId)
        {
            return PartialView(new AbsentAndPresentPeopleVM(Session.UserID().Value, employed, groupId, AbsentAndPresentPeopleVM.Type.Present));
        }

        [CsAuthorize("Druzina")]
        public PartialViewResult RenderActiveSchool()
        {
            int userId = Session.UserID().Value;

            // When the cookie is missing or not an integer, TryParse leaves selectedActivity at 0,
            // and 0 is passed on as the activity filter.
            int.TryParse(Request.Cookies["CSBHschoolSelectActivity"]?.Value, out var selectedActivity);

            using (var context = new CsbehereDbContext())
            {
                return PartialView(SchoolModel.GetActivePersons(userId, selectedActivity, context));
            }
        }

        [CsAuthorize("Druzina")]
        public PartialViewResult RenderReadySchool()
        {
            int userId = Session.UserID().Value;

            int.TryParse(Request.Cookies["CSBHschoolSelectActivity"]?.Value, out var selectedActivity);

            var persons = SchoolModel.GetReadyPersons(userId, selectedActivity);
            // NewReadySchool sits on the left of &&, so it always runs and replaces the stored
            // list even when notifications are off. The flag is true only when new ids appeared
            // and the cookie is not "0". A missing cookie counts as enabled.
            ViewBag.Notifi = Session.NewReadySchool(persons) && Request.Cookies.Get("EnableSchoolNotifi")?.Value != "0";

            return PartialView(persons);
        }
        [CsAuthorize("Druzina")]
        public PartialViewResult RenderLeavedSchool()
        {
            // No user id is read here; the result depends only on the cookie's activity.
            int.TryParse(Request.Cookies["CSBHschoolSelectActivity"]?.Value, out int selectedActivity);

            using (var context = new CsbehereDbContext())
            {
                return PartialView(DruzinaUtils.GetWentAwayChildren(context, selectedActivity));
            }
        }
    }
}
