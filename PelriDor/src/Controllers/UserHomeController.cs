/*
 * Serves the dashboard pages: the home page, which records itself as the current page in session,
 * a demo page at the route "demo", the menu partial and an error page.
 */
using PelriDor.Extensions;
using PelriDor.Extensions.CsAuthentication;
using System;
using System.Web.Mvc;

namespace PelriDor.Controllers
{
    [CsAuthorize("Dashboard")]
    public class UserHomeController : Controller
    {
        public ActionResult UserHome()
        {
            Session["CurrentPage"] = WebConst.UserHome;
            return View();
        }

        [Route("demo")]
        public ActionResult Demo()
        {
            return View("Demo");
        }

        public ActionResult MenuItems()
        {
            return PartialView();
        }

        public ActionResult Error()
        {
            // GetLastError returns null when no error is pending, as when the page is opened
            // directly, and the view then gets an empty message.
            Exception exception = Server.GetLastError();
            
            if (exception == null)
                ViewBag.Error = "";
            else
                ViewBag.Error = exception.Message;

            return View("Error");
        }
    }
}
