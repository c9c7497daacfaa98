/*
 * Starts the web application by registering routes and then checking the database version in the
 * background. On each request it takes the culture from the Language cookie. While ErrorMessage is
 * set, every request is redirected to the version error page, except paths under Error and
 * Content. After authentication, the forms ticket in the auth cookie becomes a CsPrincipal on both
 * HttpContext and the thread, for the CsAuthorize checks. Unhandled errors are logged and rendered
 * by ErrorController, with the action chosen from the HTTP status code.
 */
global using PelriDor.Resources;
using Csbehere.commoncs;
using JalnoTro;
using Newtonsoft.Json;
using PelriDor.Controllers;
using PelriDor.Extensions;
using PelriDor.Extensions.CsAuthentication;
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Security;

namespace PelriDor
{
    public class MvcApplication : HttpApplication
    {
        /// <summary>
        /// Set when the database has another version than this application needs; while set,
        /// every page request is sent to Error/InvalidDbVersion, which shows this text.
        /// </summary>
        public static string ErrorMessage { get; set; }

        /// <summary>
        /// Only these cookie values change the culture; any other value keeps the thread's default.
        /// </summary>
        static readonly string[] SupportedLanguages = { "en", "cs", "sk" };

        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();
            RegisterRoutes(RouteTable.Routes);
            // In the background, so that pages not needing the database answer while it connects.
            System.Threading.Tasks.Task.Run(() => CheckDbVersion());
        }

        public static void RegisterRoutes(RouteCollection routes)
        {
            // Requests for .axd handlers are left to those handlers and never reach a controller.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            routes.MapMvcAttributeRoutes();
            // An empty path falls through to Login/Index, and id may be left out.
            routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = WebConst.Login.This, action = WebConst.Login.Index, id = UrlParameter.Optional });
        }

        /// <summary>
        /// Compares the database version with the one this build needs. A database that cannot be
        /// reached is left to the pages that use it.
        /// </summary>
        static void CheckDbVersion()
        {
            try
            {
                using (var dbc = new CsbehereDbContext())
                {
                    // Single throws unless the globals table has exactly one row. That exception
                    // ends in the catch below and leaves ErrorMessage null.
                    int version = dbc.csbehereglobals.Single().dbversion;
                    // For example, version 5 against a required 6 gives the text "DB 5 / 6".
                    if (version != VersionConstants.REQUIRED_VERSION)
                        ErrorMessage = $"DB {version} / {VersionConstants.REQUIRED_VERSION}";
                }
            }
            catch (Exception ex)
            {
                LogSingleton.Instance.AddLog($"{DateTime.Now:s} DB version check: {ex.GetBaseException().Message}");
            }
        }

        protected void Application_BeginRequest()
        {
            var language = Request.Cookies["Language"]?.Value;
            if (language != null && SupportedLanguages.Contains(language))
            {
                // Formatting uses the specific culture made from the language (cs gives cs-CZ),
                // while resource lookup uses the neutral one.
                Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(language);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
            }

            // Error and Content are exempt so the error page and its styles load without
            // redirecting again.
            if (ErrorMessage != null && !Request.AppRelativeCurrentExecutionFilePath.StartsWith("~/Error/", StringComparison.OrdinalIgnoreCase)
                && !Request.AppRelativeCurrentExecutionFilePath.StartsWith("~/Content/", StringComparison.OrdinalIgnoreCase))
            {
                // Passing false avoids ending the thread; CompleteRequest then skips the rest of
                // the pipeline.
                Response.Redirect("~/Error/InvalidDbVersion", false);
                CompleteRequest();
            }
        }

        protected void Application_PostAuthenticateRequest()
        {
            var principal = PrincipalFromCookie(Request.Cookies[WebConst.COOKIE.CS_COOOKE]);
            if (principal != null)
            {
                // Both are set so that MVC authorization and code reading Thread.CurrentPrincipal
                // see the same user.
                HttpContext.Current.User = principal;
                Thread.CurrentPrincipal = principal;
            }
        }

        /// <summary>
        /// Turns the forms-authentication ticket of the auth cookie, whose user data is the JSON of
        /// <see cref="CookieModel"/>, into the user the CsAuthorize checks read. Null for a missing,
        /// unreadable or expired ticket.
        /// </summary>
        public static CsPrincipal PrincipalFromCookie(HttpCookie cookie)
        {
            if (string.IsNullOrEmpty(cookie?.Value))
                return null;
            FormsAuthenticationTicket ticket;
            try
            {
                // A tampered or malformed value makes Decrypt throw, which is treated like having
                // no cookie.
                ticket = FormsAuthentication.Decrypt(cookie.Value);
            }
            catch (Exception)
            {
                return null;
            }
            if (ticket == null || ticket.Expired || string.IsNullOrEmpty(ticket.UserData))
                return null;
            // Modules and Roles that are null in the JSON become empty arrays, so later checks
            // such as Modules.Length never meet null.
            var data = JsonConvert.DeserializeObject<CookieModel>(ticket.UserData);
            return new CsPrincipal(ticket.Name)
            {
                UserId = data.UserId,
                FirstName = data.FirstName,
                LastName = data.LastName,
                Modules = (data.Modules ?? new System.Collections.Generic.List<string>()).ToArray(),
                Roles = data.Roles ?? new int[0]
            };
        }

        protected void Application_Error()
        {
            var exception = Server.GetLastError();
            if (exception == null)
                return;
            LogSingleton.Instance.AddLog($"{DateTime.Now:s} {Request.HttpMethod} {Request.RawUrl}: {exception.GetBaseException()}");

            var routeData = new RouteData();
            routeData.Values["controller"] = "Error";
            // Any exception that is not an HttpException counts as 500. For example, the
            // HttpException(403) thrown by CsAuthorize leads to Forbidden.
            int code = (exception as HttpException)?.GetHttpCode() ?? 500;
            if (code == 404)
                routeData.Values["action"] = "NotFound";
            else if (code == 403)
                routeData.Values["action"] = "Forbidden";
            else
            {
                routeData.Values["action"] = "InternalServerError";
                routeData.Values["ex"] = exception.GetBaseException().Message;
            }

            // ClearError stops ASP.NET's own error page, and TrySkipIisCustomErrors keeps IIS from
            // replacing the response.
            Server.ClearError();
            Response.Clear();
            Response.TrySkipIisCustomErrors = true;
            // The error controller runs inside this request rather than through a redirect, so the
            // browser stays on the URL that failed.
            IController controller = new ErrorController();
            controller.Execute(new RequestContext(new HttpContextWrapper(Context), routeData));
        }
    }
}
