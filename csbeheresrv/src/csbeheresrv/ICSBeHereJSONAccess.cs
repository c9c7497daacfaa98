/*
 * Declares the JSON operations added to the inherited base ones; apart from the OPTIONS handler,
 * each is called by a POST to its own name and answers with a wrapped JSON object.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace csbeheresrv
{
    /// <summary>
    /// The REST/JSON face of CSBeHereAccess: the self-service operations plus those only the
    /// mobile and web apps call.
    /// </summary>
    [ServiceContract]
    public interface ICSBeHereJSONAccess : ICSBeHereBaseAccess
    {
        /// <summary>
        /// The "*" template matches every path, so an OPTIONS request to any address reaches this
        /// one operation.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "*", Method = "OPTIONS")]
        bool HandleHttpOptionsRequest();

        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ActivityInfo[] PassAppActivities();

        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AreaAndCaption[] Areas();

        /// <summary>
        /// Wrapped style returns both out values as members of the JSON response object; either may
        /// be null.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        void GetTotalSaldo(out DateTime? startdate, out TimeSpan? totalsaldo);

        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        bool SimulateFailure();
    }
}
