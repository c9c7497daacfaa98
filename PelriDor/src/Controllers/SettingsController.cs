/*
 * Keeps per-user settings in cookies: a school-notification flag and the interface language.
 * Settings reads the flag to pre-check a checkbox, and ChangeSchoolNotifi writes it.
 * ChangeLanguage checks the code, stores it in a Language cookie and redirects back to Settings.
 */
using JalnoTro;
using PelriDor.Extensions;
using PelriDor.Extensions.CsAuthentication;
using PelriDor.Models;
using System;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Mvc;


namespace PelriDor.Controllers
{
    [CsAuthorize("Dashboard")]
    public class SettingsController : Controller
    {
        // GET: Settings
        public ActionResult Settings()
        {
            HttpCookie reqCookies = Request.Cookies["EnableSchoolNotifi"];

            // A missing cookie or any value other than "0" counts as enabled, so notifications
            // default to on.
            ViewBag.SchoolNotifiChecked = reqCookies?.Value != "0" ? "checked" : "";
            return View();
        }

        [AllowAnonymous]
        public ActionResult ChangeLanguage(string LanguageAbbrevation)
        {
            String[] supportedLanguages = { "en", "cs", "sk" };

            // Only the exact lowercase codes en, cs and sk pass. Null or anything else gets a 400
            // response.
            if (LanguageAbbrevation != null && supportedLanguages.Contains(LanguageAbbrevation))
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture(LanguageAbbrevation);
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(LanguageAbbrevation);

                // No Expires is set, so this is a session cookie, unlike the ten-year notification
                // cookie.
                HttpCookie cookie = new HttpCookie("Language");
                cookie.Value = LanguageAbbrevation;
                this.Response.Cookies.Add(cookie);
                return RedirectToAction("Settings", "Settings");
            }
            return new HttpStatusCodeResult(HttpStatusCode.BadRequest, "Invalid Language");
        }

        public ActionResult ChangeSchoolNotifi(bool enable)
        {
            HttpCookie cookie = new HttpCookie("EnableSchoolNotifi");
            cookie.Expires = DateTime.Now.AddYears(10);
            cookie.Value = enable ? "1" : "0";
            Response.Cookies.Set(cookie);
            // The response echoes the stored value, "1" or "0", so the caller can confirm what was
            // saved.
            return JsonResponse.Response(enable ? "1" : "0", HttpStatusCode.OK);
        }

        public ActionResult ManageRole()
        {
            return View();
        }
    }

}
