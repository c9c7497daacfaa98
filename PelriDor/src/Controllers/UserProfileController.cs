/*
 * Lets users view and edit profile data. ManageUser and EditUserData work on a person chosen by
 * id, covering nick, names and an optional new password. The UserProfile pair works on the id
 * stored in session through UserProfileVM and ChangePasswordVM. EditUserData refuses a nick held
 * by another person before changing anything, and stores a new password as a SHA-256 hash of a
 * fresh salt followed by the password.
 */
using Csbehere.commoncs;
using JalnoTro;
using PelriDor.Extensions;
using PelriDor.Extensions.CsAuthentication;
using PelriDor.Models;
using PelriDor.Models.UserVMs;
using System;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.Web.Mvc;
using CalteTo;

namespace PelriDor.Controllers
{
    public class UserProfileController : Controller
    {
        [CsAuthorize(false)]
        public ActionResult ManageUser(int? id)
        {
            // A missing id gives 400, and an id with no person gives 404.
            if (id == null)
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }

            User user = new User();

            CsbehereDbContext db = new CsbehereDbContext();
            person person = db.persons.Find(id);
            if (person == null)
            {
                return HttpNotFound();
            }
            user.ID = person.personid;
            user.lastname = person.lastname;
            user.nick = person.nick;
            user.firstname = person.firstname;

            // The person state shares the person's id and supplies the team whose name the view
            // shows.
            personstate personState = db.personstates.Find(user.ID);
            team team = db.teams.Find(personState.teamid);

            var roles = db.person_allroles.Where(r => r.personid == user.ID);

            if (user == null)
            {
                return HttpNotFound();
            }

            ViewBag.teamName = team.name;

            return View(user);
        }

        //
        // POST: /UserProfile/EditUserData
        [CsAuthorize(false)]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult EditUserData(User user)
        {
            if (ModelState.IsValid)
            {
                using (var scope = new CsbehereDbContext())
                {

                    // The user's own record is excluded from the check, so keeping an unchanged
                    // nick passes. If person 5 keeps "jan" it saves, but person 6 submitting "jan"
                    // gets the message.
                    if (scope.persons.Where((p =>
                            p.nick.Equals(user.nick) && p.personid != user.ID
                        )).Count() > 0)
                    {
                        ViewBag.Message = "Uzivatelske jmeno '" + user.nick + "' jiz existuje.";
                        return View(WebConst.UserProfile.ManageUser, user);
                    }

                    // Loads the tracked entity, so the assignments below are written by
                    // SaveChanges.
                    person person = scope.persons.Where(p => p.personid == user.ID).SingleOrDefault();
                    person.nick = user.nick;
                    person.firstname = user.firstname;
                    person.lastname = user.lastname;

                    // Null or a single space leaves the password unchanged. Otherwise a new salt
                    // replaces the old one, and the hash is taken over salt plus password.
                    if (user.Password != null && user.Password != " ")
                    {
                        person.passwordsalt = StringUtils.GenerateSalt();

                        person.passwordhash = StringUtils.GetSha256HashDataAsBytes(person.passwordsalt + user.Password);
                    }

                    scope.SaveChanges();

                    ViewBag.Message = "Saved";
                    return View(WebConst.UserProfile.ManageUser, user);
                }
            }
            else
                return View(WebConst.UserProfile.ManageUser, user);
        }

        [CsAuthorize("Dashboard")]
        public ActionResult UserProfile()
        {
            return View(new UserProfileVM(Session.UserID().Value));
        }

        [CsAuthorize("Dashboard")]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult UserProfile(ChangePasswordVM model)
        {
            // TryChangePassword receives the validation result and returns the message to show.
            // The view model is then rebuilt from the session user id.
            ViewBag.Message = model.TryChangePassword(ModelState.IsValid, Session.UserID().Value);

            return View(new UserProfileVM(Session.UserID().Value));
        }
    }
}
