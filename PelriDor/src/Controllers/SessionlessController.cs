/*
 * Serves the dashboard's presence and balance partials, and a log page that a configuration switch
 * controls. The controller declares read-only session state, so its actions only need to read the
 * user id that SessionExtension caches. ThisMonthPresence splits the month into two parts: the
 * balance up to yesterday, and today's presences summed separately. TotalSaldo puts a dash in
 * place of whichever part of the overall balance is missing.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Mvc;
using Csbehere;
using Csbehere.Utils;
using JalnoTro;
using PelriDor.Extensions;
using PelriDor.Extensions.CsAuthentication;
using MilaLio;
using MilaLio.Utils;
using Lantavex.Base;

namespace PelriDor.Controllers
{
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class SessionlessController : Controller
    {
        # region Dashboard

        [CsAuthorize("Dashboard")]
        public ActionResult ThisMonthPresence()
        {
            int currentUserId = Session.UserID().Value;

            // The balance runs from the first of the month through yesterday, so today stays out
            // of the saldo. For example, on the 15th the range is the 1st to the 14th; on the 1st
            // the end falls before the start.
            using (var context = new CsbehereDbContext())
            {
                // get saldo  of  month
                var rc = PresenceUtils.computepersonbalance(context, DateTimeExtensions.StartOfMonth(DateTime.Today), DateTime.Today.AddDays(-1), currentUserId, null);
                // show presences of today
                var today = PresenceUtils.computecombinedpresence(new PresenceComputer(context, DateTime.Today, DateTime.Today.AddDays(1),
                    new int[] { currentUserId })).ToList();
                // Adds the ticks of getlength(DateTime.Today) for every presence entry of every
                // combined record and turns the total back into one TimeSpan. An empty list gives
                // zero.
                var todayLengths = TimeSpan.FromTicks(today.Sum(p => p.presence.Sum(pr => pr.getlength(DateTime.Today).Ticks)));

                ViewBag.todayPresences = today;
                ViewBag.thisMonthSaldo = rc.ToHoursAndMinutes();
                ViewBag.todayPresenceHours = todayLengths.ToHoursAndMinutes();
                return PartialView();
            }
        }

        [CsAuthorize("Dashboard")]
        public ActionResult TotalSaldo()
        {
            // The cast to int throws when UserID() returns null.
            var res = PresenceUtils.ComputeTotalSaldo((int)Session.UserID());
            // The date and the total are separate nullables. Each one falls back to the "––"
            // placeholder on its own.
            var (date, total) = res;
            // Formats the generally.TotalSaldo text, then the date in the current culture's long
            // date pattern ("D").
            if (date is DateTime d)
                ViewBag.totalSaldoDate = string.Format("{0} {1:D}", generally.TotalSaldo, d);
            else
                ViewBag.totalSaldoDate = "––";

            if (total is TimeSpan t)
                ViewBag.totalSaldo = t.ToHoursAndMinutes();
            else
                ViewBag.totalSaldo = "––";

            return PartialView();
        }

        #endregion

        [Route("log")]
        public ActionResult Index()
        {
            // Only the exact, case-sensitive string "true" opens the page. A missing setting or
            // any other value returns 403 Forbidden.
            if (ConfigurationManager.AppSettings["LogPage"]=="true")
                return View("Logs");
            else
                return new HttpStatusCodeResult(HttpStatusCode.Forbidden);
        }
    }
}
