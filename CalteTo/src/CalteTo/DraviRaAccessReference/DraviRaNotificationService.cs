/*
 * Defines the client side of a duplex notification channel. Calls go out through
 * DraviRaNotificationServiceClient, and the server calls back into the object held by the
 * InstanceContext, which implements IDraviRaNotificationServiceCallback. Callbacks carry only an
 * id or a text, so the receiver must fetch any details itself.
 */
namespace CalteTo.DraviRaNotificationServiceReference {
    using System;
    using System.ServiceModel;
    using System.Threading.Tasks;

    // Client of csbeheresrv's duplex notification service (ICSBeHereNotificationService on the wire) as
    // Dravira.ServerConnections uses it, under the configuration name
    // "DraviRaNotificationServiceReference.IDraviRaNotificationService".
    [ServiceContract(Name="ICSBeHereNotificationService", ConfigurationName="DraviRaNotificationServiceReference.IDraviRaNotificationService", CallbackContract=typeof(IDraviRaNotificationServiceCallback))]
    public interface IDraviRaNotificationService {
        [OperationContract] void OpenSession(string name);
        [OperationContract] Task OpenSessionAsync(string name);
        [OperationContract] void CloseSession();
        [OperationContract] Task CloseSessionAsync();
        [OperationContract] void KickAll();
        [OperationContract] Task KickAllAsync();
        [OperationContract] string[] CallbackInfos();
        [OperationContract] TimeSpan GetConnectionLifeTime();
    }

    /// <summary>
    /// The server invokes these on the client. Each one passes just an id, a message text, or
    /// nothing in the case of OnKick.
    /// </summary>
    public interface IDraviRaNotificationServiceCallback {
        [OperationContract] void OnAuthentication(int authenticationid);
        [OperationContract] void OnSignal(int signalid);
        [OperationContract] void OnOther(string msg);
        [OperationContract] void OnKick();
        [OperationContract] void OnDoorOpening(int dooropeningid);
    }

    public class DraviRaNotificationServiceClient : DuplexClientBase<IDraviRaNotificationService>, IDraviRaNotificationService {
        /// <summary>
        /// callbackInstance must wrap the object that implements the callback interface.
        /// endpointConfigurationName selects an endpoint entry in the application's WCF
        /// configuration.
        /// </summary>
        public DraviRaNotificationServiceClient(InstanceContext callbackInstance, string endpointConfigurationName) :
                base(callbackInstance, endpointConfigurationName) {
        }

        /// <summary>
        /// Each member only forwards to Channel. Under WCF's auto-open the first call opens the
        /// client, and calls after Abort or Close fail.
        /// </summary>
        public void OpenSession(string name) => Channel.OpenSession(name);
        public Task OpenSessionAsync(string name) => Channel.OpenSessionAsync(name);
        public void CloseSession() => Channel.CloseSession();
        public Task CloseSessionAsync() => Channel.CloseSessionAsync();
        public void KickAll() => Channel.KickAll();
        public Task KickAllAsync() => Channel.KickAllAsync();
        /// <summary>
        /// CallbackInfos and GetConnectionLifeTime have no Async variant in this contract, so
        /// callers block until the reply arrives.
        /// </summary>
        public string[] CallbackInfos() => Channel.CallbackInfos();
        public TimeSpan GetConnectionLifeTime() => Channel.GetConnectionLifeTime();
    }
}
