using System;
using System.Net;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Text;
using System.Threading;

namespace csbeheresrv.Services
{
    /// <summary>
    /// Authorization manager for RESTFull WCF service, which handle Basic Authentication
    /// WCF will return 401 status code when unauthorized.
    /// </summary>
    internal class RestServiceAuthorizationManager : ServiceAuthorizationManager
    {
        protected override bool CheckAccessCore(OperationContext operationContext)
        {
            // Skip authentication for CORS preflights requests
            if (WebOperationContext.Current != null && WebOperationContext.Current.IncomingRequest.Method == "OPTIONS")
            {
                WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.OK;
                return true;
            }
            // The metadata path is exempt. The match is exact but ignores case.
            if (operationContext.IncomingMessageHeaders.To.LocalPath.Equals("/csbeheresrv/CSBEHEREACCESS/MEX", StringComparison.InvariantCultureIgnoreCase))
            {
                WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.OK;
                return true;
            }
            // extract the Authorization header, and parse out the credentials converting the Base64 string:
            var authHeader = WebOperationContext.Current.IncomingRequest.Headers[HttpRequestHeader.Authorization];
            if (string.IsNullOrWhiteSpace(authHeader))
            {
                // Only a missing header gets the Basic challenge. Malformed or wrong credentials
                // get 401 without it.
                WebOperationContext.Current.OutgoingResponse.Headers.Add(HttpResponseHeader.WwwAuthenticate, "Basic realm=\"RestServiceAuthorizationManager\"");
                WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Unauthorized;
                WebOperationContext.Current.OutgoingResponse.StatusDescription = "Unauthorized";
                return false;
            }
            // Exactly one space is required, and the scheme must be "Basic" in this exact case.
            var svcCredentials = authHeader.Split(' ');
            if (svcCredentials.Length == 2)
            {
                if (svcCredentials[0] == "Basic")
                {
                    // Invalid Base64 throws FormatException rather than returning 401. A password
                    // containing ':' splits into more than two parts and is rejected.
                    var userPass = Encoding.UTF8.GetString(Convert.FromBase64String(svcCredentials[1])).Split(':');
                    if (userPass.Length == 2)
                    {
                        string username = userPass[0];
                        string password = userPass[1];
                        var userinfo = IdentityProvider.GetUserInfoFromIdentity(username);

                        if (userinfo.EncodedPasswordOK(password))
                        {
                            // It is important to thread the identity in the current thread context so that the service operation can avail the same.
                            Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity(username), new string[0]);
                            return true;
                        }
                    }
                }
            }

            WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Unauthorized;
            WebOperationContext.Current.OutgoingResponse.StatusDescription = "Unauthorized";
            return false;
        }
    }
}
