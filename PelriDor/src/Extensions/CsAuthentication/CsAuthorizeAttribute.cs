/*
 * Restricts MVC actions by module, by role, or for everyone, using the CsPrincipal taken from
 * HttpContext.Current. Each constructor sets one criterion: a module name, a role, or an access
 * flag where false forbids all users. AuthorizeCore admits a user who matches any criterion that
 * is set. When it refuses, HandleUnauthorizedRequest first tries a "logintoken" request parameter
 * to sign the user in and redirect back to the same controller and action. Otherwise it sends
 * anonymous users to the login page and users with no modules to an error page, and throws a 403
 * for anyone else.
 */
using System;
using System.Net;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using JalnoTro;
using CalteTo;
using MilaLio;

namespace PelriDor.Extensions.CsAuthentication
{
    public class CsAuthorizeAttribute : AuthorizeAttribute
    {
        public string Module { get; set; }
        public bool Forbidden { get; set; }
        public Role? Role { get; set; }
        protected virtual CsPrincipal CurrentUser
        {
            get { return HttpContext.Current.User as CsPrincipal; }
        }

        public CsAuthorizeAttribute(string module)
        {
            Module = module;

        }

        public CsAuthorizeAttribute(Role role)
        {
            Role = role;
        }

        public CsAuthorizeAttribute(bool access)
        {
            Forbidden = !access;
        }

        protected override bool AuthorizeCore(HttpContextBase httpContext)
        {
            // Forbidden is checked before the user, so such an attribute rejects even signed-in
            // users.
            if (Forbidden)
                return false;

            if (CurrentUser == null)
                return false;

            // When Module and Role are both set, the single checks below still admit a user who
            // matches only one of them.
            if (Module != null)
            {
                if (Role != null)
                {
                    if (CurrentUser.IsInRole(Role.Value) && CurrentUser.IsInModule(Module))
                        return true;
                }
            }

            if (Module != null)
                if (CurrentUser.IsInModule(Module))
                    return true;

            if (Role != null)
                if (CurrentUser.IsInRole(Role.Value))
                    return true;

            return false;
        }

        protected override void HandleUnauthorizedRequest(AuthorizationContext filterContext)
        {
            if (filterContext.HttpContext.Request.Params["logintoken"] != null && filterContext.Controller is Controller)
            {
                // There is a LoginToken in the request
                string nick;
                // A valid token yields the nick, and logging in writes the auth cookie to the
                // response. Redirecting back to the same controller and action lets the next
                // request carry that cookie. If either step fails, the user goes to the
                // token-invalid page.
                if (CsMembership.ValidateUser(filterContext.HttpContext.Request.Params["logintoken"], out nick)
                    && AuthenticationUtils.LoginValidatedUser(nick, filterContext.HttpContext.Response.Cookies))
                {
                    // Loging in
                    filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary((object)
                        new
                        {
                            controller = filterContext.RouteData.Values["controller"],
                            action = filterContext.RouteData.Values["action"]
                        }));
                    return;
                }

                // LoginToken not OK or user could not log in
                filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary((object)
                    new
                    {
                        controller = WebConst.Login.This,
                        action = WebConst.Login.TokenInvalid
                    }));
                return;
            }

            if (CurrentUser == null)
            {
                filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary((object)
                    new
                    {
                        controller = WebConst.Login.This,
                        action = WebConst.Login.Index // Not logged in
                    }));
            }
            else if (CurrentUser.Modules.Length == 0)
            {
                filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary((object)
                    new
                    {
                        controller = "Error",
                        action = "NoModules" // No modules
                    }));
            }
            else
                throw new HttpException((int)HttpStatusCode.Forbidden, "Forbidden"); // Generates 403 Forbidden
            // This line is reached only after one of the two redirects, because the 403 branch
            // throws first. It drops session state for the refused request.
            filterContext.HttpContext.Session.Abandon();
        }
    }
}
