/*
 * Lists the doors the logged-in user may open as a partial view, and serves the doors page after
 * recording it as the current page in session.
 */
using JalnoTro;
using PelriDor.Extensions.CsAuthentication;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace PelriDor.Controllers
{
    [CsAuthorize(false)]
    public class DoorsController : Controller
    {
        public ActionResult DoorList()
        {
            using (var dBContext = new CsbehereDbContext())
            {
                var doors =
                from c in dBContext.AllowedControllersForPerson(Session.UserID().Value)
                select c.controllerid;

                // The allowed-controllers query can return the same id more than once, so the set
                // keeps each door once and Find loads each door entity a single time.
                var doorIds = new HashSet<int>(doors);
                return PartialView(doorIds.Select(c => dBContext.controllers.Find(c)).ToList());
            }
        }

        public ActionResult Doors()
        {
            Session["CurrentPage"] = WebConst.Doors;
            return View();
        }
    }
}
