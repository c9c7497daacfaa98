namespace CalteTo.CSBeHereNotificationServiceReference {
    using System;
    using System.ServiceModel;
    using System.Threading.Tasks;

    // Client of csbeheresrv's duplex notification service (ICSBeHereNotificationService with the
    // callback ICSBeHereNotificationCallback), in the form a service reference generates.
    [ServiceContract(ConfigurationName="CSBeHereNotificationServiceReference.ICSBeHereNotificationService", CallbackContract=typeof(ICSBeHereNotificationServiceCallback))]
    public interface ICSBeHereNotificationService {
        [OperationContract(Action="http://tempuri.org/ICSBeHereNotificationService/OpenSession", ReplyAction="http://tempuri.org/ICSBeHereNotificationService/OpenSessionResponse")]
        void OpenSession(string name);

        [OperationContract(Action="http://tempuri.org/ICSBeHereNotificationService/OpenSession", ReplyAction="http://tempuri.org/ICSBeHereNotificationService/OpenSessionResponse")]
        Task OpenSessionAsync(string name);

        [OperationContract(Action="http://tempuri.org/ICSBeHereNotificationService/CloseSession", ReplyAction="http://tempuri.org/ICSBeHereNotificationService/CloseSessionResponse")]
        void CloseSession();

        [OperationContract(Action="http://tempuri.org/ICSBeHereNotificationService/CloseSession", ReplyAction="http://tempuri.org/ICSBeHereNotificationService/CloseSessionResponse")]
        Task CloseSessionAsync();

        [OperationContract(Action="http://tempuri.org/ICSBeHereNotificationService/KickAll", ReplyAction="http://tempuri.org/ICSBeHereNotificationService/KickAllResponse")]
        void KickAll();

        [OperationContract(Action="http://tempuri.org/ICSBeHereNotificationService/KickAll", ReplyAction="http://tempuri.org/ICSBeHereNotificationService/KickAllResponse")]
        Task KickAllAsync();

        [OperationContract(Action="http://tempuri.org/ICSBeHereNotificationService/CallbackInfos", ReplyAction="http://tempuri.org/ICSBeHereNotificationService/CallbackInfosResponse")]
        string[] CallbackInfos();

        [OperationContract(Action="http://tempuri.org/ICSBeHereNotificationService/GetConnectionLifeTime", ReplyAction="http://tempuri.org/ICSBeHereNotificationService/GetConnectionLifeTimeResponse")]
        TimeSpan GetConnectionLifeTime();

        [OperationContract(Action="http://tempuri.org/ICSBeHereNotificationService/GetServerLifeTime", ReplyAction="http://tempuri.org/ICSBeHereNotificationService/GetServerLifeTimeResponse")]
        TimeSpan GetServerLifeTime();
    }

    public interface ICSBeHereNotificationServiceCallback {
        [OperationContract(Action="http://tempuri.org/ICSBeHereNotificationService/OnAuthentication", ReplyAction="http://tempuri.org/ICSBeHereNotificationService/OnAuthenticationResponse")]
        void OnAuthentication(int authenticationid);

        [OperationContract(Action="http://tempuri.org/ICSBeHereNotificationService/OnSignal", ReplyAction="http://tempuri.org/ICSBeHereNotificationService/OnSignalResponse")]
        void OnSignal(int signalid);

        [OperationContract(Action="http://tempuri.org/ICSBeHereNotificationService/OnOther", ReplyAction="http://tempuri.org/ICSBeHereNotificationService/OnOtherResponse")]
        void OnOther(string msg);

        [OperationContract(Action="http://tempuri.org/ICSBeHereNotificationService/OnKick", ReplyAction="http://tempuri.org/ICSBeHereNotificationService/OnKickResponse")]
        void OnKick();

        [OperationContract(Action="http://tempuri.org/ICSBeHereNotificationService/OnDoorOpening", ReplyAction="http://tempuri.org/ICSBeHereNotificationService/OnDoorOpeningResponse")]
        void OnDoorOpening(int dooropeningid);
    }

    public class CSBeHereNotificationServiceClient : DuplexClientBase<ICSBeHereNotificationService>, ICSBeHereNotificationService {
        public CSBeHereNotificationServiceClient(InstanceContext callbackInstance, string endpointConfigurationName) :
                base(callbackInstance, endpointConfigurationName) {
        }

        public CSBeHereNotificationServiceClient(InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) :
                base(callbackInstance, binding, remoteAddress) {
        }

        public void OpenSession(string name) => Channel.OpenSession(name);
        public Task OpenSessionAsync(string name) => Channel.OpenSessionAsync(name);
        public void CloseSession() => Channel.CloseSession();
        public Task CloseSessionAsync() => Channel.CloseSessionAsync();
        public void KickAll() => Channel.KickAll();
        public Task KickAllAsync() => Channel.KickAllAsync();
        public string[] CallbackInfos() => Channel.CallbackInfos();
        public TimeSpan GetConnectionLifeTime() => Channel.GetConnectionLifeTime();
        public TimeSpan GetServerLifeTime() => Channel.GetServerLifeTime();
    }
}
