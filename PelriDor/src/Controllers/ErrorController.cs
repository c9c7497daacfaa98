/*
 * Renders error pages and small error cards. Most actions set the matching HTTP status code before
 * returning their view. NoModules and InvalidDbVersion instead fill a shared Index view through
 * ViewBag.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace PelriDor.Controllers
{
    /// <summary>
    /// Error pages must load without a login, including for users whose session has ended.
    /// </summary>
    [AllowAnonymous]
    public class ErrorController : Controller
    {
        /// <summary>
        /// Generates card for ajax calls
        /// </summary>
        /// <param name="mess">Message for card</param>
        public ActionResult Card(string mess)
        {
            return PartialView("Card", mess);
        }


        public ActionResult InternalServerError(string ex)
        {
            ViewData["Message"] = ex;
            Response.StatusCode = (int)System.Net.HttpStatusCode.InternalServerError; // 500
            return View();
        }

        public ActionResult NotFound()
        {
            Response.StatusCode = (int)System.Net.HttpStatusCode.NotFound; // 404
            return View();
        }

        public ActionResult Forbidden()
        {
            Response.StatusCode = (int)System.Net.HttpStatusCode.Forbidden; // 403
            return View();
        }

        public ActionResult NoModules()
        {
            // These ViewBag fields drive the shared Index view; only NoModules sets Button, so
            // InvalidDbVersion shows no button.
            ViewBag.Icon = "bi bi-window-x";
            ViewBag.Head = Sentences.YouHaveNoAccessToAnyModules;
            ViewBag.Text = Sentences.StoredDataOfLoggedUserNotContainAnyModules;
            ViewBag.Button = true;
            return View("Index");
        }

        public ActionResult InvalidDbVersion()
        {
            ViewBag.Icon = "bi bi-compass-fill";
            ViewBag.Head = Sentences.ApplicationVersionDiffersDatabaseVersion;
            // The detail text comes from MvcApplication.ErrorMessage, so it is whatever the
            // application stored there.
            ViewBag.Text = MvcApplication.ErrorMessage;
            return View("Index");
        }
    }
}
