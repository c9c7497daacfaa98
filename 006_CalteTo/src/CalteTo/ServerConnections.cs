using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using CalteTo.CSBeHereNotificationServiceReference;
using MilaLio.Logging;

namespace CalteTo
{
    /// <summary>
    /// One duplex notification session per csbeheresrv notification endpoint in the client config;
    /// a lost session reconnects every second. Notifications are raised as weak events.
    /// </summary>
    public class ServerConnections
    {
        private readonly List<ServiceConnection> clients = new List<ServiceConnection>();

        internal class ServiceConnection : ICSBeHereNotificationServiceCallback
        {
            private readonly ServerConnections sconns;
            private readonly string id;
            private readonly string username;
            private readonly string password;
            private readonly DispatcherTimer reconnectTimer;
            private CSBeHereNotificationServiceClient client;

            public ServiceConnection(ServerConnections asconns, string aid, string ausername, string apassword)
            {
                sconns = asconns;
                id = aid;
                username = ausername;
                password = apassword;
                reconnectTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
                reconnectTimer.Tick += ReconnectTimerTicked;
            }

            public string Id => id;
            public CSBeHereNotificationServiceClient nativeClient => client;

            public async Task StartConnecting()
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

            private async Task TryConnectAsync()
            {
                var cl = new CSBeHereNotificationServiceClient(new InstanceContext(this), id);
                cl.ClientCredentials.UserName.UserName = username;
                cl.ClientCredentials.UserName.Password = password;
                await cl.OpenSessionAsync(Environment.MachineName);
                client = cl;
                client.InnerDuplexChannel.Faulted += ConnectionLost;
                client.InnerDuplexChannel.Closed += ConnectionLost;
                sconns.__onUpdateState?.Invoke(sconns, EventArgs.Empty);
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

            private void ConnectionLost(object sender, EventArgs e)
            {
                client = null;
                sconns.__onUpdateState?.Invoke(sconns, EventArgs.Empty);
                reconnectTimer.Start();
            }

            public void OnAuthentication(int authenticationid) => sconns.__onAuthenticationInternal?.Invoke(sconns, new AuthenticationEventArgs(id, authenticationid));
            public void OnSignal(int signalid) => sconns.__onSignalInternal?.Invoke(sconns, new SignalEventArgs(id, signalid));
            public void OnOther(string msg) => sconns.__onOther?.Invoke(sconns, new OtherEventArgs(id, msg));
            public void OnDoorOpening(int dooropeningid) => sconns.__onDoorOpening?.Invoke(sconns, new DoorOpeningEventArgs(id, dooropeningid));

            /// <summary>
            /// The server kicks this client: every session is closed, then the application shuts down.
            /// </summary>
            public void OnKick()
            {
                Task.Run(() => Task.WhenAll(sconns.clients.Select(c => c.nativeClient?.CloseSessionAsync()).Where(t => t != null))
                    .ContinueWith(r => Application.Current?.Dispatcher.InvokeShutdown()));
            }
        }

        public event EventHandler<AuthenticationEventArgs> __onAuthenticationInternal;
        public event EventHandler<AuthenticationEventArgs> OnAuthentication
        {
            add { WeakEventManager<ServerConnections, AuthenticationEventArgs>.AddHandler(this, nameof(__onAuthenticationInternal), value); }
            remove { WeakEventManager<ServerConnections, AuthenticationEventArgs>.RemoveHandler(this, nameof(__onAuthenticationInternal), value); }
        }
        public event EventHandler<SignalEventArgs> __onSignalInternal;
        public event EventHandler<SignalEventArgs> OnSignal
        {
            add { WeakEventManager<ServerConnections, SignalEventArgs>.AddHandler(this, nameof(__onSignalInternal), value); }
            remove { WeakEventManager<ServerConnections, SignalEventArgs>.RemoveHandler(this, nameof(__onSignalInternal), value); }
        }
        public event EventHandler<EventArgs> __onUpdateState;
        public event EventHandler<EventArgs> OnUpdateState
        {
            add { WeakEventManager<ServerConnections, EventArgs>.AddHandler(this, nameof(__onUpdateState), value); }
            remove { WeakEventManager<ServerConnections, EventArgs>.RemoveHandler(this, nameof(__onUpdateState), value); }
        }
        public event EventHandler<OtherEventArgs> __onOther;
        public event EventHandler<OtherEventArgs> OnOther
        {
            add { WeakEventManager<ServerConnections, OtherEventArgs>.AddHandler(this, nameof(__onOther), value); }
            remove { WeakEventManager<ServerConnections, OtherEventArgs>.RemoveHandler(this, nameof(__onOther), value); }
        }
        public event EventHandler<DoorOpeningEventArgs> __onDoorOpening;
        public event EventHandler<DoorOpeningEventArgs> OnDoorOpening
        {
            add { WeakEventManager<ServerConnections, DoorOpeningEventArgs>.AddHandler(this, nameof(__onDoorOpening), value); }
            remove { WeakEventManager<ServerConnections, DoorOpeningEventArgs>.RemoveHandler(this, nameof(__onDoorOpening), value); }
        }
        public event EventHandler<OtherEventArgs> __onConnectError;
        public event EventHandler<OtherEventArgs> OnConnectError
        {
            add { WeakEventManager<ServerConnections, OtherEventArgs>.AddHandler(this, nameof(__onConnectError), value); }
            remove { WeakEventManager<ServerConnections, OtherEventArgs>.RemoveHandler(this, nameof(__onConnectError), value); }
        }

        /// <summary>
        /// Opens a session to every client endpoint of the notification contract in the config.
        /// </summary>
        public void ConnectToAllServers(string username, string password)
        {
            var clientSection = (ClientSection)ConfigurationManager.GetSection("system.serviceModel/client");
            foreach (ChannelEndpointElement endpoint in clientSection.Endpoints)
            {
                if (endpoint.Contract != "CSBeHereNotificationServiceReference.ICSBeHereNotificationService")
                    continue;
                var c = new ServiceConnection(this, endpoint.Name, username, password);
                clients.Add(c);
                c.StartConnecting().ContinueWith(r =>
                {
                    Exception ex = r.Exception.InnerExceptions.Count == 1 ? r.Exception.InnerException : r.Exception;
                    __onConnectError?.Invoke(this, new OtherEventArgs(c.Id, ex.Message));
                }, TaskContinuationOptions.OnlyOnFaulted);
            }
        }

        public void DisconnectAll()
        {
            foreach (var c in clients)
            {
                try { c.nativeClient?.CloseSessionAsync(); } catch { }
            }
        }

        public ClientStatEnum ClientStats()
        {
            if (clients.Count == 0) return ClientStatEnum.None;
            if (clients.Exists(c => c.nativeClient == null)) return ClientStatEnum.SomeError;
            return ClientStatEnum.AllOK;
        }

        public string GetClientInfos()
        {
            return string.Join(Environment.NewLine, clients.Select(c =>
            {
                try { return c.Id + " " + (c.nativeClient != null ? c.nativeClient.GetConnectionLifeTime().ToString() : "Není spojení"); }
                catch (Exception e) { return e.ToString(); }
            }));
        }

        public void KickAll()
        {
            foreach (var c in clients)
            {
                try { c.nativeClient?.KickAllAsync(); } catch { }
            }
        }

        public string GetPoctyKlientu()
        {
            var ls = new List<string>();
            foreach (var c in clients)
            {
                if (c.nativeClient == null)
                {
                    ls.Add(c.Id + " není spojení");
                    continue;
                }
                try
                {
                    var infos = c.nativeClient.CallbackInfos();
                    ls.Add(c.Id + " " + infos.Length + " klientů");
                    ls.AddRange(infos);
                }
                catch (Exception e)
                {
                    ls.Add(c.Id + " chyba: " + e.Message);
                }
            }
            return string.Join(Environment.NewLine, ls);
        }
    }
}
