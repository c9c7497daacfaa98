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
        /// Answers HTTP OPTIONS on any path, so browser preflight requests reach the JSON
        /// endpoints.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "*", Method = "OPTIONS")]
        bool HandleHttpOptionsRequest();

        [OperationContract]
        ActivityInfo[] PassAppActivities();

        [OperationContract]
        AreaAndCaption[] Areas();

        [OperationContract]
        void GetTotalSaldo(out DateTime? startdate, out TimeSpan? totalsaldo);

        [OperationContract]
        bool SimulateFailure();
    }
}
