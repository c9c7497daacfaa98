/*
 * Serves the attendance pages for the logged-in user: the lists of SW devices, opening an SW entry
 * through the access service client, today's and a month's presence, and POST dialogs that edit,
 * authorize and delete presences and vacation blocks or cancel the user's latest work time change.
 * Each action reads the user id from session, opens its own CsbehereDbContext in a using block and
 * returns a partial view, JSON or a bare status code. The presence views first compute data with
 * PresenceComputer and the utility classes, then pass the resulting lists to PresenceVisualizer.
 * The delete and cancel dialogs are posted twice: first with the flag false to get a confirmation
 * box, then with it true to apply the change. Status 202 marks a refused request that still
 * carries an alert or message box body for the client to show.
 */
using JalnoTro;
using CalteTo;
using CalteTo.CSBeHereAccessReference;
using PelriDor.Extensions;


using PelriDor.Extensions.CsAuthentication;

using PelriDor.Models.Attendance;
using Lantavex.Base;
using MilaLio;
using MilaLio.Const;
using MilaLio.Data;
using MilaLio.Modules;
using MilaLio.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Web.Mvc;
using System.Web.Security;
using ValueType = MilaLio.Modules.ValueType;
using System.Data.Entity;

namespace PelriDor.Controllers
{
    /// <summary>
    /// The "Dashboard" authorization attribute sits on the class, so it covers every action; the
    /// POST dialog actions also carry their own attribute with Role.Everyone.
    /// </summary>
    [CsAuthorize("Dashboard")]
    public class AttendanceController : Controller
    {
        // GET: Attendance

        public AttendanceController()
        {

        }

        public ActionResult Attendance()
        {
            // Stores the attendance page marker in session under WebConst.CurrentPage, so code
            // that reads that key treats this page as current.
            Session[WebConst.CurrentPage] = WebConst.Attendance.This;
            return View();
        }

        public ActionResult AllDevices()
        {
            using (var dbc = new CsbehereDbContext())
            {
                // Only devices whose devicetechid is DeviceTechId.SW are listed; ToList runs
                // inside the using, so the view gets a loaded list after the context is disposed.
                var swDevices = dbc.authentdevices.Where(d => d.devicetechid == DeviceTechId.SW).ToList();
                ViewBag.devices = swDevices;
            }

            return PartialView();
        }

        public ActionResult UserDevices()
        {
            // UserID() returns a nullable int, and Value throws InvalidOperationException when the
            // session holds no user id.
            int userId = Session.UserID().Value;
            List<authentdevice> devices;
            using (var dbc = new CsbehereDbContext())
            {
                // Single throws when the person row is missing or duplicated; devices are listed
                // only when at least one of the person's roles has swaccess_www, otherwise the
                // view gets an empty list.
                if (dbc.persons.Single(p => p.personid == userId).person_allroles.Any(par => par.swaccess_www))
                {
                    // Include loads toarea with each device, so the view can read the target area
                    // after the context is gone.
                    devices = dbc.personswdevices.Where(psd => psd.personid == userId)
                        .Select(psd => psd.authentdevice).Include(ad => ad.toarea).ToList();
                }
                else
                {
                    devices = new List<authentdevice>();
                }
                // SingleOrDefault gives null when the person has no state row, so ?. leaves
                // AreaName null; more than one state row throws.
                ViewBag.AreaName = dbc.personstates.Where(ps => ps.personid == userId)
                        .Select(ps => ps.area).SingleOrDefault()?.name;
            }

            return PartialView(WebConst.Attendance.UserDevices, devices);
        }

        /// <summary>
        /// Open sw devices.
        /// It validate password, and if it is right then register this in persons devices and pass the request to device.
        /// </summary>
        /// <param name="password">If are not defined, try get them from Storage</param>
        [HttpPost]
        public ActionResult OpenSWEntry(int entryId, string password)
        {
            var userId = Session.UserID().Value;
            // A null password means the client sent none, so the password stored for this user by
            // an earlier successful call at the AddPassword line is reused.
            if (password == null)
            {
                password = StorageSingleton.Instance.GetPassword(userId);
            }
            // Only a password that Membership accepts for the session user name is stored, so
            // later calls may leave it out.
            if (Membership.ValidateUser(Session.UserName(), password))
            {
                StorageSingleton.Instance.AddPassword(userId, password);

                // On success the client is closed; on any exception Abort runs and the exception
                // is rethrown, because Close on a faulted WCF channel can throw again.
                var client = new CSBeHereAccessClient();
                try
                {
                    // Both credentials go out as Base64 of UTF-16 bytes (Encoding.Unicode); for
                    // example the name "ab" gives bytes 61 00 62 00, which encode as "YQBiAA==".
                    client.ClientCredentials.UserName.UserName = Convert.ToBase64String(Encoding.Unicode.GetBytes(Session.UserName()));
                    var pass = Encoding.Unicode.GetBytes(password);
                    client.ClientCredentials.UserName.Password = Convert.ToBase64String(pass);
                    client.TryPassSWDevice(entryId, AuthType.WebApp);
                    client.Close();
                }
                catch
                {
                    client.Abort();
                    throw;
                }
                return Json("success");
            }
            // A wrong password answers 202 instead of an error code, so the client still receives
            // and shows the alert body.
            Response.StatusCode = 202;
            return PartialView("Alert", new[] { Sentences.InvalidPassword, "mb-3" });
        }

        public ActionResult TodayPresence()
        {
            int personId = Session.UserID().Value;
            using (var dbc = new CsbehereDbContext())
            {
                // The window runs from today's midnight to tomorrow's midnight and covers only the
                // logged-in person.
                var presComp = new PresenceComputer(dbc, DateTime.Today, DateTime.Today.AddDays(1), new[] { personId });
                //compute person presence
                var src = PresenceUtils.FindPresenceAndPauses(presComp);
                var holidayPresence = PresenceGridUtils.FindHolidayPresence(presComp);
                //render presence
                var pres = new PresenceVisualizer(src, holidayPresence, null, DateTime.Now, DateTime.Now, DateTime.Today, DateTime.Today.AddDays(1), personId, false);
                var showedActivities = pres?.ShowedActivities;
                // Null entries are dropped first; DistinctBy then keeps the first activity for
                // each color, so two activities sharing a color show once.
                showedActivities.RemoveAll(x => x == null);
                showedActivities = showedActivities.DistinctBy(x => x.color).ToList();
                var allActivities = dbc.activities.OrderBy(si => si.name).ToList();
                // Except removes the shown activities from the full list ordered by name, and the
                // rest is offered as other activities.
                ViewBag.otherActivities = allActivities.Except(showedActivities).ToList();
                ViewBag.showedActivities = showedActivities;
                // Only the first computed day is rendered; FirstOrDefault passes null when Days is
                // empty.
                return PartialView(pres.Days.FirstOrDefault());
            }
        }

        public ActionResult MonthView(DateTime? month)
        {
            int personId = Session.UserID().Value;

            var values = new List<PersonAndPersence>();
            var holidayPresence = new List<PersonAndPersence>();
            var balances = new Dictionary<int, List<string>>();
            PresenceVisualizer pres;
            // The month is chosen in order: the posted month, then the "SelectedMonth" session
            // value, then the current time.
            if (!month.HasValue && Session["SelectedMonth"] != null)
            {
                // The session holds a DateTime (stored at the end of this action), so ToString
                // followed by TryParse round-trips it under the current culture; a value that
                // fails to parse falls back to now.
                if(DateTime.TryParse(Session["SelectedMonth"].ToString(), out DateTime parsedMonth))
                {
                    month = parsedMonth;
                }
                else
                {
                    month = DateTime.Now;
                }
            }
            else if (!month.HasValue)
            {
                month = DateTime.Now;
            }
            using (var dbc = new CsbehereDbContext())
            {
                //compute person presence
                var presComp = new PresenceComputer(dbc, month.Value.StartOfMonth(), month.Value.StartOfMonth().AddMonths(1), new[] { personId });
                values = PresenceUtils.FindPresenceAndPauses(presComp);
                holidayPresence = PresenceGridUtils.FindHolidayPresence(presComp);
                // Balances are computed only for the month view; they are passed to the visualizer
                // as the third argument.
                balances = PresenceGridUtils.ComputeBalances(presComp);
            }
            //render presence
            pres = new PresenceVisualizer(values, holidayPresence, balances, month.Value.StartOfMonth(), month.Value.EndOfMonth(), month.Value.StartOfMonth(), month.Value.StartOfMonth().AddMonths(1), personId, false);
            // The chosen month is remembered, so a later call without a month parameter shows the
            // same month.
            Session["SelectedMonth"] = month.Value;
            return PartialView(pres?.Days);
        }

        public ActionResult OtherMonthsPresence(DateTime? month)
        {
            int personId = Session.UserID().Value;

            // The month is resolved through the "otherMonthsPresence" session key, with the posted
            // month and DateTime.Now as fallback.
            month = Session.TryGetMonth("otherMonthsPresence", month, DateTime.Now);

            TimeSpan saldo;

            using (var dbc = new CsbehereDbContext())
            {
                // The balance range ends at LastDayOfMonth, while MonthView ends at the start of
                // the next month.
                saldo = PresenceUtils.computepersonbalance(dbc, month.Value.StartOfMonth(), month.Value.LastDayOfMonth(), personId);
            }
            ViewBag.OtherMonth2 = month.Value;
            // ?? "" keeps the ViewBag value from being null when the conversion returns null.
            ViewBag.OtherMonthSaldo = saldo.ToHoursAndMinutes() ?? "";
            return PartialView();
        }

        [HttpPost]
        [CsAuthorize(Role.Everyone)]
        public ActionResult DeletePresence(string base64, int presenceUserId, bool messageBoxShowen)
        {
            var loggedPersonId = Session.UserID();
            // An empty identifier is rejected before any database context is opened.
            if (string.IsNullOrEmpty(base64))
            {
                return PartialView("MessageBox", MessageBox.Warning("Neplatný identifikátor prezence."));
            }
            using (var dbc = new CsbehereDbContext())
            {
                // AssignPresence resolves the base64 identifier for the given owner; null means
                // the presence no longer matches, so the user is asked to refresh.
                var pp = PresenceIdentifier.AssignPresence(base64, dbc, presenceUserId);
                if (pp == null)
                {
                    return PartialView("MessageBox", MessageBox.Missing(Sentences.RequestedPresenceNotFoundRefreshPage));
                }
                // Permission is checked against the logged-in id on both passes, so the
                // confirmation box appears only for an editable presence.
                if (pp.CanByEditedBy(loggedPersonId))
                {
                    if (messageBoxShowen)
                    {
                        try
                        {
                            // The presence is deleted through its start authentication id, and the
                            // change is recorded for the logged-in person as PresenceDeletion.
                            dbc.deletepresence(loggedPersonId, pp.Presence.startauthentication.authenticationid, WorkTimeChangeType.PresenceDeletion);
                        }
                        catch (Exception ex)
                        {
                            // Only the already-authorized case becomes an info box; every other
                            // exception is rethrown.
                            if (PresenceAlreadyAuthorizedException.IsExceptionAlreadyAuthorizedException(ex))
                            {
                                return PartialView("MessageBox", MessageBox.Info("Úprava zamítnuta - Požadovaná úprava by pozměnila už autorizovanou prezenci.", string.Empty));
                            }
                            throw;
                        }
                        return JsonResponse.StringResponse("deleted");
                    }
                    // The first pass returns a confirmation box whose button ids,
                    // confirm-presence-delete and close-presence-delete, are used by the client to
                    // re-post with messageBoxShowen true.
                    return PartialView("MessageBox", MessageBox.Delete(Sentences.DeleteMessage, "confirm-presence-delete", "close-presence-delete"));
                }
                else
                {
                    return PartialView("MessageBox", MessageBox.Info(Sentences.MissPermEditPresence, "close-presence-delete"));
                }
            }
        }

        [HttpPost]
        [CsAuthorize(Role.Everyone)]
        public ActionResult AuthorizePresence(string base64, int presenceUserID, int? vacationid)
        {
            if (vacationid.HasValue)
            {
                throw new NotImplementedException("Úprava blokové prezence není implementovaná.");
            }
            int? loggedPersonId = Session.UserID();
            using (var dbc = new CsbehereDbContext())
            {
                PersonPresence pp = PresenceIdentifier.AssignPresence(base64, dbc, presenceUserID);
                if (pp == null)
                {
                    return PartialView("MessageBox", MessageBox.Missing(Sentences.RequestedPresenceNotFoundRefreshPage));
                }
                // The logged-in person must be allowed to change the pass presence of the
                // presence's owner; otherwise the action answers Forbidden.
                if (dbc.CanPersonChangePassPresenceOfOtherPerson(loggedPersonId, presenceUserID))
                {
                    // The ids of all work time changes that the presence reports as needing
                    // authorization are passed for authorization, with an empty second array.
                    dbc.TestAndAuthorizePresences(pp.GetWorkTimeChangesToAuthorize().Select(wtc => wtc.worktimechangeid).ToArray(), new int[] { }, loggedPersonId);
                }
                else
                {
                    return JsonResponse.Response(Sentences.MissPermEditPresence, HttpStatusCode.Forbidden);
                }
                // Success returns a bare 200 with no body.
                return new HttpStatusCodeResult(HttpStatusCode.OK);
            }
        }

        [HttpPost]
        [CsAuthorize(Role.Everyone)]
        public ActionResult ShowEditDialog(string base64, int? presenceUserID, bool? fillEnd, bool? editShowen, ValueType? from, string initTime, string fromTime, ValueType? to, string toTime, int? duty, int? area, int? activity, string note)
        {
            var loggedPersonId = Session.UserID().Value;
            using (var dbc = new CsbehereDbContext())
            {
                EditPresenceDialogModel epdm;
                // An existing presence is opened only when base64, the owner and fillEnd are all
                // present; if any one is missing, the request is treated as a new presence even
                // when base64 is given.
                if (!string.IsNullOrEmpty(base64) && presenceUserID.HasValue && fillEnd.HasValue)
                {
                    PersonPresence pp = PresenceIdentifier.AssignPresence(base64, dbc, presenceUserID.Value);
                    if (pp == null)
                    {
                        return JsonResponse.Response(Sentences.RequestedPresenceNotFoundRefreshPage, HttpStatusCode.Forbidden);
                    }
                    epdm = new EditPresenceDialogModel(base64, loggedPersonId, pp, fillEnd.Value)
                    {
                        PresenceUserID = presenceUserID.Value
                    };
                }
                else//new pres
                {
                    // A new presence always belongs to the logged-in user; presenceUserID is
                    // overwritten, so SetNewValues below receives that id.
                    epdm = new EditPresenceDialogModel(loggedPersonId, loggedPersonId, initTime, false)
                    { PresenceUserID = loggedPersonId };

                    presenceUserID = loggedPersonId;
                }

                if (epdm.CanEdit)
                {
                    // A null or false editShowen means the form is being shown for the first time,
                    // so it is rendered without applying any posted values.
                    if (editShowen.GetValueOrDefault(false)) //edit
                    {
                        // The posted fromTime and toTime strings are converted with ToDateTime
                        // before being applied together with the other values.
                        epdm.SetNewValues(loggedPersonId, presenceUserID.Value, duty, area, activity, from, fromTime.ToDateTime(), to, toTime.ToDateTime(), note);

                        // When the new values cannot be confirmed, the model's ErrorMessage is
                        // returned in a 202 alert and nothing is saved.
                        if (epdm.CanConfirm)
                        {
                            //save
                            try
                            {
                                epdm.Save();
                                // After saving, the form is rendered again from the saved model.
                                return PartialView("EditForm", epdm);
                            }
                            catch (PresenceAlreadyAuthorizedException)
                            {
                                // A change that would alter an already authorized presence is
                                // refused with a 202 alert.
                                Response.StatusCode = 202;
                                return PartialView("Alert", new[] {
                                    "Úprava zamítnuta",
                                    "Požadovaná úprava by pozměnila už autorizovanou prezenci."
                                });
                            }
                        }
                        else
                        {
                            Response.StatusCode = 202;
                            return PartialView("Alert", new[] {
                                    epdm.ErrorMessage,
                                    "",
                                });
                        }
                    }
                    else
                    {
                        return PartialView("EditForm", epdm);
                    }
                }
                else
                {
                    return JsonResponse.Response(Sentences.MissPermEditPresence, HttpStatusCode.Forbidden);
                }
            }
        }

        [HttpPost]
        [CsAuthorize(Role.Everyone)]
        public ActionResult ShowVacationDialog(int? vacationid, VacationType? vtype, int? duty, int? activity,
            DateTime? dateTo, DateTime? dateFrom, DayPart? fraction, string note, bool save)
        {
            var loggedPersonId = Session.UserID();
            using (var dbc = new CsbehereDbContext())
            {
                //get the vacation by db or make new vacation
                vacation vacation = null;
                EditVacationDialogModel evdm;
                person vactionPerson = null;
                // For an existing vacation, its owner is found through personduty.personid; an
                // unknown id returns an info message at once.
                if (vacationid.HasValue)
                {
                    vacation = dbc.vacations.SingleOrDefault(v => v.vacationid == vacationid);
                    if (vacation == null)
                    {
                        return ShowInfoMessage($"{Sentences.ThisVacationDoesntExist} (ID = {vacationid}).");
                    }
                    vactionPerson = dbc.persons.Where(a => a.personid == vacation.personduty.@personid).SingleOrDefault();
                }
                // A new vacation, or one whose owner row is not found, is edited as belonging to
                // the logged-in person.
                if (vactionPerson == null)
                {
                    vactionPerson = dbc.persons.Where(a => a.personid == loggedPersonId).SingleOrDefault();
                }

                //load or make new model
                if (vtype.HasValue) //if it is the second load
                {
                    // vtype is present only on later posts of the form, so the model is rebuilt
                    // from the posted values rather than from the database.
                    evdm = new EditVacationDialogModel(dbc, loggedPersonId, vactionPerson,
                        vacation, vtype, dateTo, dateFrom, fraction, duty, activity, note);
                    if (save)
                    {
                        //save
                        if (!evdm.CanConfirm)
                        {
                            return ShowErrorAlert(evdm.ErrorMessage);
                        }
                        // An existing vacation goes through ShowEditDialog before saving; a new
                        // one needs HaveSchedule and ShowAddDialog. Each step that returns false
                        // stops with the model's ErrorMessage in a 202 alert.
                        if (vacationid.HasValue)
                        {
                            if (!evdm.ShowEditDialog())
                            {
                                return ShowErrorAlert(evdm.ErrorMessage);
                            }
                            // Saving also checks for overlap; a false result means nothing is
                            // reported as saved.
                            if (!evdm.SaveChangesAndCheckOverlap())
                            {
                                return ShowErrorAlert(evdm.ErrorMessage);
                            }
                        }
                        else //new vacation
                        {
                            if (Session.HaveSchedule())
                            {
                                if (!evdm.ShowAddDialog(out var nvex))
                                {
                                    return ShowErrorAlert(evdm.ErrorMessage);
                                }
                                if (!evdm.SaveChangesAndCheckOverlap())
                                {
                                    return ShowErrorAlert(evdm.ErrorMessage);
                                }
                            }
                            else
                            {
                                return ShowErrorAlert(Sentences.DontAccess);
                            }
                        }

                        return JsonResponse.Response("saved", HttpStatusCode.OK);
                    }
                    else //only refresh the form
                    {
                        // Without save, the times are recomputed and the form is rendered again
                        // with the posted values.
                        evdm.ComputeTime();
                        return PartialView("VacationEditForm", evdm);
                    }
                }
                else //first load - model is by db or new vacation
                {
                    if (vacationid.HasValue) // load the model by db
                    {
                        // On the first load of an existing vacation, the model is built from the
                        // database row.
                        evdm = new EditVacationDialogModel(vacation, loggedPersonId.Value, dbc);
                        if (!evdm.ShowEditDialog())
                        {
                            return ShowInfoMessage(evdm.ErrorMessage);
                        }
                    }
                    else if (Session.HaveSchedule())//make model by parameters
                    {
                        // vtype is always null on this path, so GetValueOrDefault passes the
                        // enum's default value; a missing dateFrom defaults to now.
                        evdm = new EditVacationDialogModel(dbc, loggedPersonId, vactionPerson, vtype.GetValueOrDefault(), dateFrom.GetValueOrDefault(DateTime.Now));
                        if (!evdm.ShowAddDialog(out vacationex nvex))
                        {
                            return ShowInfoMessage(evdm.ErrorMessage);
                        }
                    }
                    else
                    {
                        return ShowInfoMessage(Sentences.DontAccess);
                    }
                    // Even when the dialog check succeeds, a non-empty ErrorMessage stops the form
                    // and is shown as an info message.
                    if (!string.IsNullOrEmpty(evdm.ErrorMessage))
                    {
                        return ShowInfoMessage(evdm.ErrorMessage);
                    }
                    evdm.ComputeTime();
                    return PartialView("VacationEditForm", evdm);
                }

                //local functions
                PartialViewResult ShowInfoMessage(string message)
                {
                    Response.StatusCode = 202;
                    return PartialView("MessageBox", MessageBox.Info(message, string.Empty));
                }
                PartialViewResult ShowErrorAlert(string message)
                {
                    Response.StatusCode = 202;
                    return PartialView("Alert", new[] {
                                    message,
                                    ""
                                });
                }
            }
        }

        [HttpPost]
        [CsAuthorize(Role.Everyone)]
        public ActionResult DeleteVacation(int vacationID, bool messageBoxShowen)
        {
            int? loggedPersonId = Session.UserID();
            using (var dbc = new CsbehereDbContext())
            {
                var vacation = dbc.vacations.SingleOrDefault(v => v.vacationid == vacationID);
                if (vacation == null)
                {
                    return PartialView("MessageBox", MessageBox.Warning($"{Sentences.ThisVacationDoesntExist} (ID = {vacationID})."));
                }
                var vacationPerson = dbc.persons.Where(a => a.personid == vacation.personduty.@personid).SingleOrDefault();
                // The context is checked for pending changes before anything is modified, so the
                // SaveChanges below commits only this removal.
                if (dbc.ChangeTracker.HasChanges())
                {
                    throw new InvalidOperationException(Sentences.NotSavedDBChangesNotPosVacEdit);
                }
                // Without the vacation-change right, another person's block is refused, and the
                // owner's own block is refused once presauthid is set. The owner's unauthorized
                // block falls through to deletion.
                if (!vacationPerson.HaveRightForVacationChanges(dbc, loggedPersonId))
                {
                    if (loggedPersonId != vacationPerson.personid)
                    {
                        return PartialView("MessageBox", MessageBox.Info(Sentences.YouDotHavePermEditBlock, "close-vacation-delete"));
                    }
                    else if (vacation.presauthid != null)
                    {
                        return PartialView("MessageBox", MessageBox.Info(Sentences.ThisBlockIsAuthorizedCannotDel, "close-vacation-delete"));
                    }
                }
                if (messageBoxShowen)
                {
                    // The vacation is taken out of its personduty collection and handed to
                    // RemoveVacation with the logged-in id before SaveChanges commits both.
                    vacation.personduty.vacations.Remove(vacation);
                    dbc.RemoveVacation(vacation, loggedPersonId);
                    dbc.SaveChanges();
                    return JsonResponse.StringResponse("deleted");
                }
                else
                {
                    // The confirmation text names the block's activity and its start date, so the
                    // user can see which block will be deleted.
                    return PartialView("MessageBox", MessageBox.Delete($"{Sentences.DoYouWishDeleteBlockPres}" +
                        $"<br>({vacation.activity.name} {generally.From.ToLower()} {vacation.datefrom.ToShortDateString()})", "confirm-vacation-delete", "close-vacation-delete"));
                }
            }
        }

        [HttpPost]
        [CsAuthorize(Role.Everyone)]
        public ActionResult CancelLast(bool messageBoxShowen)
        {
            int? userID = Session.UserID();
            using (var dbc = new CsbehereDbContext())
            {
                // The latest change is picked by madeat for the logged-in user; an empty result
                // shows an info box instead.
                var lastChange = dbc.worktimechanges.Where(wt => wt.personid == userID.Value).OrderByDescending(wt => wt.madeat).FirstOrDefault();

                if (lastChange == null)
                {
                    return PartialView("MessageBox", MessageBox.Info("Nebyla nalezena žádná změna pracovní doby.", "close-cancel-last"));
                }
                else
                {
                    if (messageBoxShowen)
                    {
                        // CancelLast reports failure through its out values; only the title is
                        // shown in the box.
                        if (!MyWorkTimeChangesUtils.CancelLast(dbc, lastChange, userID.Value, out var errorTitle, out var errorbody))
                        {
                            return PartialView("MessageBox", MessageBox.Info(errorTitle, "close-cancel-last"));
                        }
                    }
                    else
                    {
                        // The confirmation names when the change was made and the name from
                        // person1, which prints empty when person1 is null.
                        return PartialView("MessageBox", MessageBox.Delete(
                            $"Opravdu NEVRATNĚ smazat změnu prezence provedenou {lastChange.madeat} uživatelem {lastChange.person1?.firstnamelastname}?",
                            "confirm-cancel-last", "close-cancel-last"));
                    }
                }
            }
            // This line is reached only after a confirmed and successful cancel; every other path
            // has already returned.
            return JsonResponse.StringResponse("canceled");
        }
    }
}
