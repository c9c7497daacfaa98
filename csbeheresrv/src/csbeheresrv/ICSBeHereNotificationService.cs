/*
 * Duplex WCF contract where clients open and close a named session and the server replies through
 * ICSBeHereNotificationCallback. It also offers kicking all clients, callback listing and lifetime
 * queries.
 */
using System;
using System.ServiceModel;

namespace csbeheresrv
{
    [ServiceContract(CallbackContract = typeof(ICSBeHereNotificationCallback))]
    public interface ICSBeHereNotificationService
    {
        [OperationContract]
        void OpenSession(string name);

        [OperationContract]
        void CloseSession();

        [OperationContract]
        void KickAll();

        [OperationContract]
        string[] CallbackInfos();

        [OperationContract]
        TimeSpan GetConnectionLifeTime();

        [OperationContract]
        TimeSpan GetServerLifeTime();
    }
}
