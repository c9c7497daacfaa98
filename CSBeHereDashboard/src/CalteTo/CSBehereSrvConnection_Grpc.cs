/*
 * Implements the dashboard's server connection over gRPC. Plain requests go through the base
 * class's CallServer helpers. StartNotifications keeps a server-streaming subscription open on a
 * background task and turns each notification into one of the weak events. The stream field, under
 * its own lock, is the shared state that tells ClientStats and GetPoctyKlientu whether the
 * connection is up. DisconnectAll must raise the stop flag before disposing the stream, so the
 * loop exits rather than resubscribing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;

using Grpc.Core;

using LantaVex.BeHere;
using System.Diagnostics;
using System.Windows;

namespace CalteTo {
  public class CSBehereSrvConnection_Grpc : CSBehereSrvConnectionBase_Grpc, ICSBehereSrvConnection {
    readonly object notificationstreamlock = new object();
    /// <summary>
    /// Current subscription. It is non-null from a successful Subscribe call until the loop's
    /// cleanup disposes and clears it, so it doubles as the connected flag.
    /// </summary>
    AsyncServerStreamingCall<ServerNotification> notificationstream;

    readonly object connectedfromlock = new object();
    /// <summary>
    /// Set when the first notification arrives and never cleared in this class.
    /// </summary>
    DateTime? connectedfrom = null;

    /// <summary>
    /// Stop flag for the notification loop. It is volatile because DisconnectAll writes it on one
    /// thread while the background task polls it.
    /// </summary>
    volatile bool disconnectrequested;

    public CSBehereSrvConnection_Grpc(string address) : base(address) { }

    string ServerId { get { return Environment.MachineName; } }

    public event EventHandler<AuthenticationEventArgs> __onAuthenticationInternal;
    /// <summary>
    /// Subscriptions go through WeakEventManager, keyed by the name of the matching backing event,
    /// so listeners are held weakly. The loop raises the backing event and the manager forwards it.
    /// Each event below follows the same pattern.
    /// </summary>
    public event EventHandler<AuthenticationEventArgs> OnAuthentication {
      add { WeakEventManager<CSBehereSrvConnection_Grpc, AuthenticationEventArgs>.AddHandler(this, nameof(__onAuthenticationInternal), value); }
      remove { WeakEventManager<CSBehereSrvConnection_Grpc, AuthenticationEventArgs>.RemoveHandler(this, nameof(__onAuthenticationInternal), value); }
    }
    public event EventHandler<SignalEventArgs> __onSignalInternal;
    public event EventHandler<SignalEventArgs> OnSignal {
      add { WeakEventManager<CSBehereSrvConnection_Grpc, SignalEventArgs>.AddHandler(this, nameof(__onSignalInternal), value); }
      remove { WeakEventManager<CSBehereSrvConnection_Grpc, SignalEventArgs>.RemoveHandler(this, nameof(__onSignalInternal), value); }
    }
    public event EventHandler<EventArgs> __onUpdateState;
    public event EventHandler<EventArgs> OnUpdateState {
      add { WeakEventManager<CSBehereSrvConnection_Grpc, EventArgs>.AddHandler(this, nameof(__onUpdateState), value); }
      remove { WeakEventManager<CSBehereSrvConnection_Grpc, EventArgs>.RemoveHandler(this, nameof(__onUpdateState), value); }
    }
    public event EventHandler<OtherEventArgs> __onOther;
    public event EventHandler<OtherEventArgs> OnOther {
      add { WeakEventManager<CSBehereSrvConnection_Grpc, OtherEventArgs>.AddHandler(this, nameof(__onOther), value); }
      remove { WeakEventManager<CSBehereSrvConnection_Grpc, OtherEventArgs>.RemoveHandler(this, nameof(__onOther), value); }
    }
    public event EventHandler<DoorOpeningEventArgs> __onDoorOpening;
    public event EventHandler<DoorOpeningEventArgs> OnDoorOpening {
      add { WeakEventManager<CSBehereSrvConnection_Grpc, DoorOpeningEventArgs>.AddHandler(this, nameof(__onDoorOpening), value); }
      remove { WeakEventManager<CSBehereSrvConnection_Grpc, DoorOpeningEventArgs>.RemoveHandler(this, nameof(__onDoorOpening), value); }
    }
    public event EventHandler<OtherEventArgs> __onConnectError;
    public event EventHandler<OtherEventArgs> OnConnectError {
      add { WeakEventManager<CSBehereSrvConnection_Grpc, OtherEventArgs>.AddHandler(this, nameof(__onConnectError), value); }
      remove { WeakEventManager<CSBehereSrvConnection_Grpc, OtherEventArgs>.RemoveHandler(this, nameof(__onConnectError), value); }
    }

    private bool IsConnectionOK() {
      lock (notificationstreamlock) {
        if (notificationstream == null) return false;
        return true;
      }
    }
    public ClientStatEnum ClientStats() {
      if (IsConnectionOK()) return ClientStatEnum.Ok;
      return ClientStatEnum.ServerNotWorking;
    }
    public string GetClientInfos() { // : ICSBehereSrvConnection
      lock (connectedfromlock) {
        if (connectedfrom == null) return "Není spojení";
        return $"Připojení k serveru otevřeno od {connectedfrom}";
      }
    }

    public (string ExternalID, string Note) GetLicenceProperties() {
      var props = CallServer(cbha => cbha.GetLicenceProperties(new Empty()));
      return (props.CustomerExternalId, props.CustomerNote);
    }
    public IEnumerable<string> GetAddins() {
      return CallServer(cbha => cbha.GetAddins(new Empty())).Addins;
    }

    public void SetLicenceProperties(string customerExternalId, string customerNote) {
      CallServer(cbha => cbha.SetLicenceProperties(new LicenceProperties {CustomerExternalId = customerExternalId, CustomerNote = customerNote}));
    }

    public void StartNotifications() { // : ICSBehereSrvConnection
      lock (notificationstreamlock) {
        // Refuses to start a second loop while a stream from an earlier one is still held.
        if (notificationstream != null) throw new ApplicationException("attempt to start notifications, that are still running?");
      }
      // Cleared before the task starts, so that a previous DisconnectAll does not stop the new
      // loop at once.
      disconnectrequested = false;
      _ = Task.Run(async () => {
        // Limits connect errors to one per outage. It is cleared after an error is raised and set
        // again once a notification arrives.
        bool doshowconnecterror = true;
        // Each pass subscribes, reads until the stream ends or fails, then cleans up and
        // subscribes again unless a stop was requested.
        while (!disconnectrequested) {
          try {
            // Subscribes with this machine's name. The call returns a streaming handle at once,
            // and the messages are read below.
            var nstr = CallServer(cbha => cbha.Subscribe(new StringValue { Value = Environment.MachineName }));
            lock (notificationstreamlock) {
              notificationstream = nstr;
            }
            // MoveNext returns false when the server completes the stream, and it throws
            // RpcException when the call fails or is cancelled by Dispose.
            while (await nstr.ResponseStream.MoveNext()) {
              var inc = nstr.ResponseStream.Current;
              doshowconnecterror = true;
              lock (connectedfromlock) {
                if (connectedfrom == null) connectedfrom = DateTime.Now;
              }
              // Fires for every notification before the typed event, so status displays refresh
              // even for oneof cases not handled below.
              __onUpdateState?.Invoke(this, new EventArgs());

              if (inc.TestOneofCase == ServerNotification.TestOneofOneofCase.Authenticationid) {
                __onAuthenticationInternal?.Invoke(this, new AuthenticationEventArgs(ServerId, inc.Authenticationid));
              } else if (inc.TestOneofCase == ServerNotification.TestOneofOneofCase.Signalid) {
                __onSignalInternal?.Invoke(this, new SignalEventArgs(ServerId, inc.Signalid));
              } else if (inc.TestOneofCase == ServerNotification.TestOneofOneofCase.Dooropeningid) {
                __onDoorOpening?.Invoke(this, new DoorOpeningEventArgs(ServerId, inc.Dooropeningid));
              } else if (inc.TestOneofCase == ServerNotification.TestOneofOneofCase.Other) {
                __onOther?.Invoke(this, new OtherEventArgs(ServerId, inc.Other));
              } else if (inc.TestOneofCase == ServerNotification.TestOneofOneofCase.Kill) {
                // A kill notification stops the loop via DisconnectAll and shuts down the WPF
                // dispatcher. Returning skips the cleanup below.
                DisconnectAll();
                System.Windows.Application.Current.Dispatcher.InvokeShutdown();
                return;
              }
            } // await...MoveNext
          } catch (RpcException rex) {
            // On Unauthenticated the loop logs in again and the next pass resubscribes, with no
            // error event.
            if (rex.StatusCode == StatusCode.Unauthenticated) {
              InternalLogin();
            } else if (!disconnectrequested && doshowconnecterror) {
              __onConnectError?.Invoke(this, new OtherEventArgs(ServerId, rex.Message));
              doshowconnecterror = false;
            }
          } catch { }
          // Cleanup runs after a normal stream end or any caught failure. OnUpdateState fires only
          // if this pass held a stream, so listeners see the status drop.
          bool upd = false;
          lock (notificationstreamlock) {
            if (notificationstream != null) {
              notificationstream.Dispose();
              notificationstream = null;
              upd = true;
            }
          }
          if (upd) __onUpdateState?.Invoke(this, new EventArgs());
        }
      });
    }
    public void DisconnectAll() { // : ICSBehereSrvConnection
      userinitialized = false;
      disconnectrequested = true; // !! must go first !!
      // Disposing cancels the streaming call, so the pending MoveNext throws. With the flag
      // already set, the loop suppresses the error, clears the field in its cleanup and exits.
      lock (notificationstreamlock) {
        notificationstream?.Dispose();
      }
    }
    public async Task<ControllerInfo[]> GetConnectedControllersAsync() {
      return (await CallServerAsync(async cbha => await cbha.GetConnectedControllersAsync(new Empty()))).Infos.Select(ci => new ControllerInfo(ci)).ToArray();
    }
    /// <summary>
    /// With onlyIfDifferent, the server's boolean answer is returned. The forced upload returns
    /// true whenever the call completes.
    /// </summary>
    public async Task<bool> UploadOfflineAuthorizationAsync(int controllerid, bool onlyIfDifferent) {
      if (onlyIfDifferent) {
        return (await CallServerAsync(async cbha => await cbha.UploadOfflineAuthorization_OnlyIfDifferentAsync(new Int32Value { Value = controllerid }))).Value;
      } else {
        await CallServerAsync(async cbha => await cbha.UploadOfflineAuthorization_ForceAsync(new Int32Value { Value = controllerid }));
        return true;
      }
    }
    public async Task DownloadAuthLogsFromDeviceAsync(int controllerid) {
      await CallServerAsync(async cbha => await cbha.DownloadAuthLogsFromDeviceAsync(new Int32Value { Value = controllerid }));
    }
    public void RefreshLicence() {
      CallServer(cbha => cbha.RefreshLicence(new Empty()));
    }
    public void KickAll() {
      CallServer(cbha => cbha.KillEmAll(new Empty()));
    }
    /// <summary>
    /// Converts the protobuf settings to the local type. Enum values map one to one and any other
    /// value throws ApplicationException; durations become TimeSpans.
    /// </summary>
    public MilaLio.SimulationSettings GetSimulatedNetworkConditions() {
      var rt = CallServer(cbha => cbha.GetSimulatedNetworkConditions(new Empty()));
      var rt2 = new MilaLio.SimulationSettings() {
        Type = rt.Type switch
        {
          SimulationType.Off => MilaLio.SimulationSettings.SimulationType.Off,
          SimulationType.Ontime => MilaLio.SimulationSettings.SimulationType.Ontime,
          SimulationType.Random => MilaLio.SimulationSettings.SimulationType.Random,
          _ => throw new ApplicationException("simulationtype unknown"),
        },
        OnTime = rt.OnTime.ToTimeSpan(),
        OffTime = rt.OffTime.ToTimeSpan(),
      };
      return rt2;
    }
    public void SimulateNetworkConditions(MilaLio.SimulationSettings settings) {
      CallServer(cbha => cbha.SimulateNetworkConditions(new SimulationSettings {
        Type = settings.Type switch
        {
          MilaLio.SimulationSettings.SimulationType.Off => SimulationType.Off,
          MilaLio.SimulationSettings.SimulationType.Ontime => SimulationType.Ontime,
          MilaLio.SimulationSettings.SimulationType.Random => SimulationType.Random,
          _ => throw new ApplicationException("simulationtype unknown"),
        },
        OnTime = Google.Protobuf.WellKnownTypes.Duration.FromTimeSpan(settings.OnTime),
        OffTime = Google.Protobuf.WellKnownTypes.Duration.FromTimeSpan(settings.OffTime),
      })
      );
    }
    /// <summary>
    /// Area, activity and icon are filled from the reply, and the date is null when the timestamp
    /// is unset. Example: 08:00 UTC on a UTC+2 machine returns 10:00 local.
    /// </summary>
    public DateTime? GetLastOperation(out string area, out string activity, out string svgicon) {
      var lastOp = CallServer(cbha => cbha.GetLastOperation(new Empty()));
      area = lastOp.Area;
      activity = lastOp.Activity;
      svgicon = lastOp.Svgicon;
      if (lastOp.Datetime == null) return null;
      return lastOp.Datetime.ToDateTime().ToLocalTime();
    }
    public string GetPoctyKlientu() { // : ICSBehereSrvConnection
      // Without a stream it answers at once with a no-connection line and makes no server call.
      if (!IsConnectionOK()) return $"{ServerId} není spojení";
      // Collects a header line with the client count, then one line per client; two items yield
      // three lines. A failing call adds an error line instead.
      var rt = new List<string>();
      try {
        var infos = CallServer(cbha => cbha.CallbackInfos(new Empty()));
        rt.Add($"{ServerId} {infos.Items.Count} klientů");
        foreach (var ii in infos.Items) { rt.Add(ii); }
      } catch (Exception ex) {
        rt.Add($"{ServerId} chyba: {ex.Message}");
      }
      return string.Join(Environment.NewLine, rt);
    }

    #region nezařazeno..
    /// <summary>
    /// The gRPC connection does not support these interface members, and each of them throws
    /// NotSupportedException.
    /// </summary>
    public bool TryPassSWDevice(int authentdeviceid, JalnoTro.AuthType authtype) => throw new NotSupportedException();
    public byte[] GetPublicData(byte[] controller) => throw new NotSupportedException();
    public void SetPublicData(byte[] controller, byte[] pubData) => throw new NotSupportedException();
    public void RestoreDB(string backupPath, int position) => throw new NotSupportedException();
    public IEnumerable<(int, string)> GetPassableAuthDevices() => throw new NotSupportedException();
    public bool TryPassAuthDevice(int authentdeviceid) => throw new NotSupportedException();
    #endregion
  }
}
