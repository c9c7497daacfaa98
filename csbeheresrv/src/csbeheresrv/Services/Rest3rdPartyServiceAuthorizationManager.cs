/*
 * Checks HTTP Basic credentials on third-party REST calls against the single stored third-party
 * access record. CORS preflight OPTIONS requests and the MEX metadata path pass without
 * credentials. On success the user name is set as the thread principal with no roles; otherwise
 * the response is 401, with a Basic challenge header only when no Authorization header was sent.
 */
using System;
using System.Linq;
using System.Net;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Text;
using System.Threading;
using JalnoTro;

namespace csbeheresrv.Services
{
    internal class Rest3rdPartyServiceAuthorizationManager : ServiceAuthorizationManager
    {
        protected override bool CheckAccessCore(OperationContext operationContext)
        {
            // Skip authentication for CORS preflights requests
            if (WebOperationContext.Current != null && WebOperationContext.Current.IncomingRequest.Method == "OPTIONS")
            {
                // A preflight carries no credentials, so it is answered with 200 before any header
                // check.
                WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.OK;
                return true;
            }

            // Metadata path, compared case-insensitively, needs no credentials.
            if (operationContext.IncomingMessageHeaders.To.LocalPath.Equals("/csbeheresrv/ThirdPartyAccess/MEX", StringComparison.InvariantCultureIgnoreCase))
            {
                WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.OK;
                return true;
            }

            // extract the Authorization header, and parse out the credentials converting the Base64 string:
            var authHeader = WebOperationContext.Current.IncomingRequest.Headers[HttpRequestHeader.Authorization];
            if (string.IsNullOrWhiteSpace(authHeader))
            {
                WebOperationContext.Current.OutgoingResponse.Headers.Add(HttpResponseHeader.WwwAuthenticate, "Basic realm=\"RestServiceAuthorizationManager\"");
                WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Unauthorized;
                WebOperationContext.Current.OutgoingResponse.StatusDescription = "Unauthorized";
                return false;
            }
            // Expects exactly "Basic <base64>"; extra spaces or another scheme end in 401.
            var svcCredentials = authHeader.Split(' ');
            if (svcCredentials.Length == 2)
            {
                if (svcCredentials[0] == "Basic")
                {
                    // Splitting on ':' must give exactly two parts, so a password containing ':'
                    // is rejected; a value that is not Base64 makes FromBase64String throw instead
                    // of returning false.
                    var userPass = Encoding.UTF8.GetString(Convert.FromBase64String(svcCredentials[1])).Split(':');
                    if (userPass.Length == 2)
                    {
                        string username = userPass[0];
                        string password = userPass[1];
                        thirdpartyaccess access;
                        using (var context = new JalnoTro.CsbehereDbContext())
                        {
                            // SingleOrDefault gives null when no access row exists, which is
                            // rejected below, and throws if there is more than one.
                            access = context.thirdpartyaccesses.SingleOrDefault();
                        }
                        if (access != null && access.UserAndPasswordValid(username, password))
                        {
                            // It is important to thread the identity in the current thread context so that the service operation can avail the same.
                            Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity(username), new string[0]);
                            return true;
                        }
                    }
                }
            }

            // Reached for any malformed header or wrong credentials; unlike the missing-header
            // case, no WWW-Authenticate challenge is added.
            WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Unauthorized;
            WebOperationContext.Current.OutgoingResponse.StatusDescription = "Unauthorized";
            return false;
        }
    }
}
