/*
 * Signs a user in or out through the "CsCookie" cookie. LoginValidatedUser looks up the membership
 * user by nick, serializes a CookieModel into the user data of a forms authentication ticket,
 * encrypts it, and adds it as an HttpOnly cookie. It returns false and adds nothing when no user
 * is found. Logout expires that cookie, abandons the session and calls forms sign-out.
 */
using Newtonsoft.Json;
using System;
using System.Web;
using System.Web.Security;

namespace PelriDor.Extensions.CsAuthentication
{
    public class AuthenticationUtils
    {
        public static void Logout(HttpResponseBase response, HttpSessionStateBase session)
        {
            //Marking cookie as expired also for situations where the session has expired but the cookie is still valid.
            //We will not be able to deauthenticate otherwise
            var deauthCookie = new HttpCookie("CsCookie", "")
            {
                Expires = DateTime.Now.AddYears(-1),
            };

            response.Cookies.Add(deauthCookie);
            session.Abandon();
            FormsAuthentication.SignOut();
        }

        public static bool LoginValidatedUser(string nick, HttpCookieCollection responseCookies)
        {
            var user = (CsMembershipUser)Membership.GetUser(nick, false);
            if (user != null)
            {
                string cookieData = JsonConvert.SerializeObject(new CookieModel(user));

                // The ticket expires 15 minutes after issue, while the cookie holding it is kept
                // for 60 days.
                var encCookieData = FormsAuthentication.Encrypt(new FormsAuthenticationTicket(1, nick, DateTime.Now, DateTime.Now.AddMinutes(15), false, cookieData));

                var cookie = new HttpCookie("CsCookie", encCookieData)
                {
                    Expires = DateTime.Now.AddDays(60),
                    HttpOnly = true
                };

                responseCookies.Add(cookie);

                return true;
            }
            else
                return false;
        }
    }
}
