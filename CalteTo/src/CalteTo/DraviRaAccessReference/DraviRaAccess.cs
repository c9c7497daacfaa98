using JalnoTro;
using MilaLio.Logging;
using CalteTo;
using CalteTo.DraviRaAccessReference;
using CalteTo.CSBeHereAccessReference;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace CalteTo.DraviRaAccessReference
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0"), System.Diagnostics.DebuggerStepThroughAttribute()]
    public class DraviRaJSONAccessClient : System.ServiceModel.ClientBase<IDraviRaJSONAccess>, IDraviRaJSONAccess
    {
        public DraviRaJSONAccessClient()
        {
        }

        public DraviRaJSONAccessClient(string endpointConfigurationName) :
            base(endpointConfigurationName)
        {
        }

        public DraviRaJSONAccessClient(string endpointConfigurationName, string remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public DraviRaJSONAccessClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public DraviRaJSONAccessClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
            base(binding, remoteAddress)
        {
        }

        public void DoWork() {
            base.Channel.DoWork();
        }
        
        public System.Threading.Tasks.Task DoWorkAsync() {
            return base.Channel.DoWorkAsync();
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLastOperationResponse IDraviRaJSONAccess.GetLastOperation(GetLastOperationRequest request) {
            return base.Channel.GetLastOperation(request);
        }
        
        public System.DateTime? GetLastOperation(out string area, out string activity, out string activitysvgicon) {
            GetLastOperationRequest inValue = new GetLastOperationRequest();
            GetLastOperationResponse retVal = ((IDraviRaJSONAccess)(this)).GetLastOperation(inValue);
            area = retVal.area;
            activity = retVal.activity;
            activitysvgicon = retVal.activitysvgicon;
            return retVal.time;
        }
        
        public System.Threading.Tasks.Task<GetLastOperationResponse> GetLastOperationAsync(GetLastOperationRequest request) {
            return base.Channel.GetLastOperationAsync(request);
        }

        public SWDevice[] GetSWDevices() {
            return base.Channel.GetSWDevices();
        }
        
        public System.Threading.Tasks.Task<SWDevice[]> GetSWDevicesAsync() {
            return base.Channel.GetSWDevicesAsync();
        }
        
        public bool TryPassSWDevice(int authentdeviceid, JalnoTro.AuthType authtype) {
            return base.Channel.TryPassSWDevice(authentdeviceid, authtype);
        }
        
        public System.Threading.Tasks.Task<bool> TryPassSWDeviceAsync(int authentdeviceid, JalnoTro.AuthType authtype) {
            return base.Channel.TryPassSWDeviceAsync(authentdeviceid, authtype);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GetBilanceResponse IDraviRaJSONAccess.GetBilance(GetBilanceRequest request) {
            return base.Channel.GetBilance(request);
        }
        
        public System.TimeSpan GetBilance(out System.TimeSpan today) {
            GetBilanceRequest inValue = new GetBilanceRequest();
            GetBilanceResponse retVal = ((IDraviRaJSONAccess)(this)).GetBilance(inValue);
            today = retVal.today;
            return retVal.previousdays;
        }
        
        public System.Threading.Tasks.Task<GetBilanceResponse> GetBilanceAsync(GetBilanceRequest request) {
            return base.Channel.GetBilanceAsync(request);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GetFirstActivityOfTodayResponse IDraviRaJSONAccess.GetFirstActivityOfToday(GetFirstActivityOfTodayRequest request) {
            return base.Channel.GetFirstActivityOfToday(request);
        }
        
        public System.DateTime? GetFirstActivityOfToday(out int? activityid) {
            GetFirstActivityOfTodayRequest inValue = new GetFirstActivityOfTodayRequest();
            GetFirstActivityOfTodayResponse retVal = ((IDraviRaJSONAccess)(this)).GetFirstActivityOfToday(inValue);
            activityid = retVal.activityid;
            return retVal.starttime;
        }
        
        public System.Threading.Tasks.Task<GetFirstActivityOfTodayResponse> GetFirstActivityOfTodayAsync(GetFirstActivityOfTodayRequest request) {
            return base.Channel.GetFirstActivityOfTodayAsync(request);
        }
        
        public DoorInfo[] GetOpenableDoors() {
            return base.Channel.GetOpenableDoors();
        }
        
        public System.Threading.Tasks.Task<DoorInfo[]> GetOpenableDoorsAsync() {
            return base.Channel.GetOpenableDoorsAsync();
        }
        
        public void OpenDoor(int controllerid) {
            base.Channel.OpenDoor(controllerid);
        }
        
        public System.Threading.Tasks.Task OpenDoorAsync(int controllerid) {
            return base.Channel.OpenDoorAsync(controllerid);
        }
        
        public AuthDeviceInfo[] GetPassableAuthDevices() {
            return base.Channel.GetPassableAuthDevices();
        }
        
        public System.Threading.Tasks.Task<AuthDeviceInfo[]> GetPassableAuthDevicesAsync() {
            return base.Channel.GetPassableAuthDevicesAsync();
        }
        
        public bool TryPassAuthDevice(int authentdeviceid) {
            return base.Channel.TryPassAuthDevice(authentdeviceid);
        }
        
        public System.Threading.Tasks.Task<bool> TryPassAuthDeviceAsync(int authentdeviceid) {
            return base.Channel.TryPassAuthDeviceAsync(authentdeviceid);
        }
        
        public ActivityInfo[] MobileAppActivities() {
            return base.Channel.MobileAppActivities();
        }
        
        public System.Threading.Tasks.Task<ActivityInfo[]> MobileAppActivitiesAsync() {
            return base.Channel.MobileAppActivitiesAsync();
        }
        
        public ActivityList MyActivities(System.DateTime from, System.DateTime to) {
            return base.Channel.MyActivities(from, to);
        }
        
        public System.Threading.Tasks.Task<ActivityList> MyActivitiesAsync(System.DateTime from, System.DateTime to) {
            return base.Channel.MyActivitiesAsync(from, to);
        }
        
        public ActivitySum[] MyActivitySums(System.DateTime from, System.DateTime to) {
            return base.Channel.MyActivitySums(from, to);
        }
        
        public System.Threading.Tasks.Task<ActivitySum[]> MyActivitySumsAsync(System.DateTime from, System.DateTime to) {
            return base.Channel.MyActivitySumsAsync(from, to);
        }
        
        public ActivityIdAndCaption[] AllowedPassActivities() {
            return base.Channel.AllowedPassActivities();
        }
        
        public System.Threading.Tasks.Task<ActivityIdAndCaption[]> AllowedPassActivitiesAsync() {
            return base.Channel.AllowedPassActivitiesAsync();
        }
        
        public ActivityIdAndCaption[] AllowedBlockActivities() {
            return base.Channel.AllowedBlockActivities();
        }
        
        public System.Threading.Tasks.Task<ActivityIdAndCaption[]> AllowedBlockActivitiesAsync() {
            return base.Channel.AllowedBlockActivitiesAsync();
        }
        
        public int NewBlockPresence_FirstHalfDay(int activityid, System.DateTime date, string note) {
            return base.Channel.NewBlockPresence_FirstHalfDay(activityid, date, note);
        }
        
        public System.Threading.Tasks.Task<int> NewBlockPresence_FirstHalfDayAsync(int activityid, System.DateTime date, string note) {
            return base.Channel.NewBlockPresence_FirstHalfDayAsync(activityid, date, note);
        }
        
        public int NewBlockPresence_SecondHalfDay(int activityid, System.DateTime date, string note) {
            return base.Channel.NewBlockPresence_SecondHalfDay(activityid, date, note);
        }
        
        public System.Threading.Tasks.Task<int> NewBlockPresence_SecondHalfDayAsync(int activityid, System.DateTime date, string note) {
            return base.Channel.NewBlockPresence_SecondHalfDayAsync(activityid, date, note);
        }
        
        public int NewBlockPresence_MoreDays(int activityid, System.DateTime fromdate, System.DateTime todate, string note) {
            return base.Channel.NewBlockPresence_MoreDays(activityid, fromdate, todate, note);
        }
        
        public System.Threading.Tasks.Task<int> NewBlockPresence_MoreDaysAsync(int activityid, System.DateTime fromdate, System.DateTime todate, string note) {
            return base.Channel.NewBlockPresence_MoreDaysAsync(activityid, fromdate, todate, note);
        }
        
        public void DeleteBlockPresence(int vacationid) {
            base.Channel.DeleteBlockPresence(vacationid);
        }
        
        public System.Threading.Tasks.Task DeleteBlockPresenceAsync(int vacationid) {
            return base.Channel.DeleteBlockPresenceAsync(vacationid);
        }
        
        public int NewPassPresence(int activityid, System.DateTime fromdatetime, System.DateTime? todatetime, string note) {
            return base.Channel.NewPassPresence(activityid, fromdatetime, todatetime, note);
        }
        
        public System.Threading.Tasks.Task<int> NewPassPresenceAsync(int activityid, System.DateTime fromdatetime, System.DateTime? todatetime, string note) {
            return base.Channel.NewPassPresenceAsync(activityid, fromdatetime, todatetime, note);
        }
        
        public int DeletePassPresence(System.DateTime fromdatetime, System.DateTime? todatetime) {
            return base.Channel.DeletePassPresence(fromdatetime, todatetime);
        }
        
        public System.Threading.Tasks.Task<int> DeletePassPresenceAsync(System.DateTime fromdatetime, System.DateTime? todatetime) {
            return base.Channel.DeletePassPresenceAsync(fromdatetime, todatetime);
        }
        
        public int EditPassPresence(System.DateTime oldfromdatetime, System.DateTime? oldtodatetime, int activityid, System.DateTime newfromdatetime, System.DateTime? newtodatetime, string note) {
            return base.Channel.EditPassPresence(oldfromdatetime, oldtodatetime, activityid, newfromdatetime, newtodatetime, note);
        }
        
        public System.Threading.Tasks.Task<int> EditPassPresenceAsync(System.DateTime oldfromdatetime, System.DateTime? oldtodatetime, int activityid, System.DateTime newfromdatetime, System.DateTime? newtodatetime, string note) {
            return base.Channel.EditPassPresenceAsync(oldfromdatetime, oldtodatetime, activityid, newfromdatetime, newtodatetime, note);
        }
        
        public VacationInfo VacationInfo(int vacationid) {
            return base.Channel.VacationInfo(vacationid);
        }
        
        public System.Threading.Tasks.Task<VacationInfo> VacationInfoAsync(int vacationid) {
            return base.Channel.VacationInfoAsync(vacationid);
        }
        
        public void EditBlockPresence_FirstHalfDay(int vacationid, int activityid, System.DateTime date, string note) {
            base.Channel.EditBlockPresence_FirstHalfDay(vacationid, activityid, date, note);
        }
        
        public System.Threading.Tasks.Task EditBlockPresence_FirstHalfDayAsync(int vacationid, int activityid, System.DateTime date, string note) {
            return base.Channel.EditBlockPresence_FirstHalfDayAsync(vacationid, activityid, date, note);
        }
        
        public void EditBlockPresence_SecondHalfDay(int vacationid, int activityid, System.DateTime date, string note) {
            base.Channel.EditBlockPresence_SecondHalfDay(vacationid, activityid, date, note);
        }
        
        public System.Threading.Tasks.Task EditBlockPresence_SecondHalfDayAsync(int vacationid, int activityid, System.DateTime date, string note) {
            return base.Channel.EditBlockPresence_SecondHalfDayAsync(vacationid, activityid, date, note);
        }
        
        public void EditBlockPresence_MoreDays(int vacationid, int activityid, System.DateTime fromdate, System.DateTime todate, string note) {
            base.Channel.EditBlockPresence_MoreDays(vacationid, activityid, fromdate, todate, note);
        }
        
        public System.Threading.Tasks.Task EditBlockPresence_MoreDaysAsync(int vacationid, int activityid, System.DateTime fromdate, System.DateTime todate, string note) {
            return base.Channel.EditBlockPresence_MoreDaysAsync(vacationid, activityid, fromdate, todate, note);
        }
        
        public PersonState[] PersonStates() {
            return base.Channel.PersonStates();
        }
        
        public System.Threading.Tasks.Task<PersonState[]> PersonStatesAsync() {
            return base.Channel.PersonStatesAsync();
        }
        
        public void SetPassword(string password) {
            base.Channel.SetPassword(password);
        }
        
        public System.Threading.Tasks.Task SetPasswordAsync(string password) {
            return base.Channel.SetPasswordAsync(password);
        }
        
        public bool CanEditOwnPresence() {
            return base.Channel.CanEditOwnPresence();
        }
        
        public System.Threading.Tasks.Task<bool> CanEditOwnPresenceAsync() {
            return base.Channel.CanEditOwnPresenceAsync();
        }
        
        public bool HandleHttpOptionsRequest() {
            return base.Channel.HandleHttpOptionsRequest();
        }
        
        public System.Threading.Tasks.Task<bool> HandleHttpOptionsRequestAsync() {
            return base.Channel.HandleHttpOptionsRequestAsync();
        }
    }
}

namespace Dravira
{
    using CalteTo.DraviRaNotificationServiceReference;

    public class ServerConnections
    {
        private List<ServiceConnection> clients = new List<ServiceConnection>();

        internal class ServiceConnection : IDraviRaNotificationServiceCallback
        {
            private readonly ServerConnections sconns;

            private readonly string id;

            private readonly string confname;

            public ServiceConnection(ServerConnections asconns, string aid, string aconfname, string ausername,
                string apassword)
            {
                this.sconns = asconns;
                this.id = aid;
                this.confname = aconfname;
                username = ausername;
                password = apassword;
                reconnectTimer = new DispatcherTimer();
                reconnectTimer.Interval = new TimeSpan(0, 0, 1);
                reconnectTimer.Tick += ReconnectTimerTicked;
            }

            public async System.Threading.Tasks.Task StartConnecting()
            {
                try
                {
                    await TryConnectAsync();
                }
                catch (Exception ex)
                {
                    ExceptionLogging.LogHandledException(ex, true);
                    reconnectTimer.Start();
                    throw;
                }
            }

            private async System.Threading.Tasks.Task TryConnectAsync()
            {
                InstanceContext instanceContext = new InstanceContext(this);
                DraviRaNotificationServiceClient cl = new DraviRaNotificationServiceClient(instanceContext, confname);
                cl.ClientCredentials.UserName.UserName = username;
                cl.ClientCredentials.UserName.Password = password;

                try
                {
                    await cl.OpenSessionAsync(Environment.MachineName);
                }
                catch
                {
                    cl.Abort();
                    throw;
                }
                client = cl;
                client.InnerDuplexChannel.Faulted += instanceContext_Faulted;
                client.InnerDuplexChannel.Closed += instanceContext_Closed;

                sconns.__onUpdateState?.Invoke(sconns, new EventArgs());
            }

            private async void ReconnectTimerTicked(object sender, EventArgs e)
            {
                if (client != null)
                    return;

                reconnectTimer.Stop();

                try
                {
                    await TryConnectAsync();
                }
                catch
                {
                    reconnectTimer.Start();
                }
            }

            private void instanceContext_Closed(object sender, EventArgs e)
            {
                client = null;
                sconns.__onUpdateState?.Invoke(sconns, new EventArgs());
                reconnectTimer.Start();
            }

            private void instanceContext_Faulted(object sender, EventArgs e)
            {
                DraviRaNotificationServiceClient faulted = client;
                client = null;
                if (faulted != null)
                {
                    faulted.InnerDuplexChannel.Faulted -= instanceContext_Faulted;
                    faulted.InnerDuplexChannel.Closed -= instanceContext_Closed;
                    faulted.Abort();
                }

                sconns.__onUpdateState?.Invoke(sconns, new EventArgs());
                reconnectTimer.Start();
            }

            public void OnAuthentication(int authid)
            {
                sconns.__onAuthenticationInternal?.Invoke(sconns, new AuthenticationEventArgs(id, authid));
            }

            public void OnOther(string msg)
            {
                sconns.__onOther?.Invoke(sconns, new OtherEventArgs(id, msg));
            }

            public void OnSignal(int signalid)
            {
                sconns.__onSignalInternal?.Invoke(sconns, new SignalEventArgs(id, signalid));
            }

            public void OnKick()
            {
                Task.Factory.StartNew(() =>
                {
                    Task.WhenAll(sconns.clients.Select(c => c.nativeClient?.CloseSessionAsync()).Where(t => t != null)).ContinueWith(
                        (Task r) => { Application.Current.Dispatcher.InvokeShutdown(); });
                });
            }

            public void OnDoorOpening(int dooropeningid)
            {
                sconns.__onDoorOpening?.Invoke(sconns, new DoorOpeningEventArgs(id, dooropeningid));
            }

            public DraviRaNotificationServiceClient nativeClient
            {
                get { return client; }
            }

            private DraviRaNotificationServiceClient client;

            private readonly string username;

            private readonly string password;

            private readonly DispatcherTimer reconnectTimer;

            public string Id
            {
                get { return id; }
            }
        }

        public event EventHandler<AuthenticationEventArgs> __onAuthenticationInternal;
        public event EventHandler<AuthenticationEventArgs>
            OnAuthentication
            {
                add { WeakEventManager<ServerConnections, AuthenticationEventArgs>.AddHandler(this, "__onAuthenticationInternal", value); }
                remove { WeakEventManager<ServerConnections, AuthenticationEventArgs>.RemoveHandler(this, "__onAuthenticationInternal", value); }
            }

        public event EventHandler<SignalEventArgs> __onSignalInternal;
        public event EventHandler<SignalEventArgs>
            OnSignal
            {
                add { WeakEventManager<ServerConnections, SignalEventArgs>.AddHandler(this, "__onSignalInternal", value); }
                remove { WeakEventManager<ServerConnections, SignalEventArgs>.RemoveHandler(this, "__onSignalInternal", value); }
            }

        public event EventHandler<EventArgs> __onUpdateState;
        public event EventHandler<EventArgs>
            OnUpdateState
            {
                add { WeakEventManager<ServerConnections, EventArgs>.AddHandler(this, "__onUpdateState", value); }
                remove { WeakEventManager<ServerConnections, EventArgs>.RemoveHandler(this, "__onUpdateState", value); }
        }

        public event EventHandler<OtherEventArgs> __onOther;
        public event EventHandler<OtherEventArgs>
            OnOther
            {
                add { WeakEventManager<ServerConnections, OtherEventArgs>.AddHandler(this, "__onOther", value); }
                remove { WeakEventManager<ServerConnections, OtherEventArgs>.RemoveHandler(this, "__onOther", value); }
        }

        public event EventHandler<DoorOpeningEventArgs> __onDoorOpening;
        public event EventHandler<DoorOpeningEventArgs>
            OnDoorOpening
            {
                add { WeakEventManager<ServerConnections, DoorOpeningEventArgs>.AddHandler(this, "__onDoorOpening", value); }
                remove { WeakEventManager<ServerConnections, DoorOpeningEventArgs>.RemoveHandler(this, "__onDoorOpening", value); }
        }

        public event EventHandler<OtherEventArgs> __onConnectError;
        public event EventHandler<OtherEventArgs>
            OnConnectError
            {
                add { WeakEventManager<ServerConnections, OtherEventArgs>.AddHandler(this, "__onConnectError", value); }
                remove { WeakEventManager<ServerConnections, OtherEventArgs>.RemoveHandler(this, "__onConnectError", value); }
        }

        public void ConnectToAllServers(string username, string password)
        {
            ClientSection clientSection = ConfigurationManager.GetSection("system.serviceModel/client") as ClientSection;

            ChannelEndpointElementCollection endpointCollection =
                clientSection.ElementInformation.Properties[String.Empty].Value as ChannelEndpointElementCollection;

            foreach (ChannelEndpointElement channelEndpointElement in endpointCollection)
            {
                if (channelEndpointElement.Contract == "DraviRaNotificationServiceReference.IDraviRaNotificationService")
                {
                    ServiceConnection c = new ServiceConnection(this, channelEndpointElement.Name, channelEndpointElement.Name, username, password);
                    clients.Add(c);

                    c.StartConnecting().ContinueWith(
                        (Task r) =>
                        {
                            Exception ex = r.Exception is AggregateException exag && (exag.InnerExceptions.Count == 1) ? exag.InnerException : r.Exception;
                            __onConnectError?.Invoke(this, new OtherEventArgs(c.Id, ex.Message));
                        },
                        TaskContinuationOptions.OnlyOnFaulted);
                }
            }
        }

        public void DisconnectAll()
        {
            clients.ForEach(c =>
            {
                if (c.nativeClient != null)
                {
                    try
                    {
                        c.nativeClient.CloseSessionAsync();
                    }
                    catch
                    {
                    }
                }
            });
        }

        public ClientStatEnum ClientStats()
        {
            if (clients.Count == 0)
                return ClientStatEnum.None;

            else if (clients.Exists(c => c.nativeClient == null))
                return ClientStatEnum.SomeError;

            else
                return ClientStatEnum.AllOK;
        }

        public string GetClientInfos()
        {
            return String.Join(Environment.NewLine, clients.Select(c => { 
                try 
                { 
                    return c.Id + " " + (c.nativeClient != null ? c.nativeClient.GetConnectionLifeTime().ToString() : "Není spojení") ; 
                }
                catch (Exception e) 
                { 
                    return e.ToString(); 
                } 
            }));
        }

        public void KickAll()
        {
            clients.ForEach(c =>
            {
                try
                {
                    c.nativeClient?.KickAllAsync();
                }
                catch
                {
                }
            });
        }

        public string GetPoctyKlientu()
        {
            List<string> ls = new List<string>();

            foreach (ServiceConnection c in clients)
            {
                if (c.nativeClient == null)
                    ls.Add(c.Id + " není spojení");
                else
                {
                    try
                    {
                        String[] x = c.nativeClient.CallbackInfos();
                        ls.Add(c.Id + " " + x.Length + " klientů");
                        foreach (string infos in c.nativeClient.CallbackInfos())
                        {
                            ls.Add(infos);
                        }
                    }
                    catch (Exception e)
                    {
                        ls.Add(c.Id + " chyba: " + e.Message);
                    }
                }
            }

            return String.Join(Environment.NewLine, ls);
        }
    }
}
