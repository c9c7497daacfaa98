/*
 * Handles sign-in, sign-out and sign-in by token. Index sends a user who already has a session to
 * the home page, tries a login token if one is given, and otherwise shows the form. The POST
 * Authorise checks the submitted nick and password, and AuthenticationUtils writes the auth
 * cookies. A GET to Authorise is sent back to the form.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.Linq;
using JalnoTro;
using PelriDor.Models;
using PelriDor.Extensions.CsAuthentication;
using CalteTo;
using System;
using PelriDor.Extensions;

namespace PelriDor.Controllers
{
    [AllowAnonymous]
    public class LoginController : Controller
    {
        public ActionResult Index(bool? reload, string logintoken)
        {
            if (Session.UserID() != null)
            {
                return Redirect("~/UserHome/UserHome");
            }

            // With a token present, the form is never shown: the user is either signed in or sent
            // to the TokenInvalid page.
            if (!string.IsNullOrWhiteSpace(logintoken))
            {
                string username;
                if (CsMembership.ValidateUser(logintoken, out username))
                {
                    if (AuthenticationUtils.LoginValidatedUser(username, Response.Cookies))
                        return Redirect("~/UserHome/UserHome");
                }
                return RedirectToAction(WebConst.Login.TokenInvalid);
            }
            // The reload flag comes from Authorise when a different user signs in while another is
            // logged in, and it adds a prompt to log in again.
            if (reload ?? false)
            {
                ViewBag.LoginErrorMsg = Sentences.PleaseLoginAgain;
            }
            return View();
        }

        [HttpPost]
        public ActionResult Authorise(LoginVM model)
        {
            // A user who is already signed in under the submitted nick goes straight home. A
            // different nick logs the current user out and sends them back to the form with reload
            // set.
            if (User.Identity.IsAuthenticated)
            {
                if (User.Identity.Name == model.nick)
                {
                    return RedirectToAction(WebConst.UserHome, WebConst.UserHome);
                }

                AuthenticationUtils.Logout(Response, Session);
                return RedirectToAction(WebConst.Login.Index, WebConst.Login.This, new { reload = true });
            }

            // The anti-forgery check runs only for users who are not yet signed in; Validate
            // throws if the token is missing or does not match.
            System.Web.Helpers.AntiForgery.Validate();

            if (ModelState.IsValid)
            {
                if (Membership.ValidateUser(model.nick, model.Password))
                {
                    // The password is stored only when the session already holds a user id.
                    if(Session.UserID() != null) StorageSingleton.Instance.AddPassword((int)Session.UserID(), model.Password);

                    if (AuthenticationUtils.LoginValidatedUser(model.nick, Response.Cookies))
                        return RedirectToAction("UserHome", "UserHome");
                }
            }
            
            // Any failure (an invalid model, wrong credentials, or a failed cookie login) ends
            // here with the same message and the model sent back to the form.
            ViewBag.LoginErrorMsg = Sentences.InvalidUsernameOP;
            return View(WebConst.Login.Index, model);
        }

        public ActionResult Authorise()
        {
            return RedirectToAction(WebConst.Login.Index);
        }

        public ActionResult Logout()
        {
            AuthenticationUtils.Logout(Response, Session);
            return RedirectToAction(WebConst.Login.Index, WebConst.Login.This);
        }

        public ActionResult TokenInvalid()
        {
            return View();
        }
    }
}
