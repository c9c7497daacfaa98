/*
 * Declares the calls a duplex WCF service makes back on a client: three carry an integer id, one
 * carries a message, and one carries nothing.
 */
using System.ServiceModel;

namespace csbeheresrv
{
    public interface ICSBeHereNotificationCallback
    {
        [OperationContract]
        void OnAuthentication(int authenticationid);

        [OperationContract]
        void OnSignal(int signalid);

        [OperationContract]
        void OnOther(string msg);

        [OperationContract]
        void OnKick();

        [OperationContract]
        void OnDoorOpening(int dooropeningid);
    }
}
