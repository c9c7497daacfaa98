/*
 * Implements ICSBehereSrvConnection by forwarding each call to one of two collaborators: sconns
 * handles the notification connections, client statistics and the six events, and the inherited
 * cbha handles the request-style operations. The events keep no handler lists of their own, so
 * subscribing here subscribes directly on sconns. Calls must come in order: SetUserAndPassword
 * stores encoded credentials, which StartNotifications later reads back from
 * cbha.ClientCredentials to connect to all servers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Csbehere;
using CalteTo.CSBeHereAccessReference;

namespace CalteTo
{
  public class CSBehereSrvConnection_WCF : CSBehereSrvConnectionBase_WCF, ICSBehereSrvConnection
  {
    /// <summary>
    /// Created with this object and never replaced, so every event subscription and notification
    /// call made through this instance reaches the same ServerConnections.
    /// </summary>
    readonly Dravira.ServerConnections sconns = new Dravira.ServerConnections();
    /// <summary>
    /// The internal constructor means instances can only be created from inside this assembly.
    /// </summary>
    internal CSBehereSrvConnection_WCF() { }

    /// <summary>
    /// Add and remove go straight to sconns, so removing a handler here removes it from sconns as
    /// well.
    /// </summary>
    public event EventHandler<AuthenticationEventArgs> OnAuthentication { add { sconns.OnAuthentication += value; } remove { sconns.OnAuthentication -= value; } }
    public event EventHandler<SignalEventArgs> OnSignal { add { sconns.OnSignal += value; } remove { sconns.OnSignal -= value; } }
    public event EventHandler<EventArgs> OnUpdateState { add { sconns.OnUpdateState += value; } remove { sconns.OnUpdateState -= value; } }
    public event EventHandler<OtherEventArgs> OnOther { add { sconns.OnOther += value; } remove { sconns.OnOther -= value; } }
    public event EventHandler<DoorOpeningEventArgs> OnDoorOpening { add { sconns.OnDoorOpening += value; } remove { sconns.OnDoorOpening -= value; } }
    public event EventHandler<OtherEventArgs> OnConnectError { add { sconns.OnConnectError += value; } remove { sconns.OnConnectError -= value; } }


    /// <summary>
    /// For example, the name "ab" becomes the UTF-16 bytes 61 00 62 00 and is sent as "YQBiAA==". A
    /// null name is not equal to "" and so reaches GetBytes, which throws; an empty password is
    /// encoded to an empty string.
    /// </summary>
    public void SetUserAndPassword(string username, string password)
    {
      // Names and passwords are sent as Base64 of UTF-16 text; an empty name is sent as "!" and
      // not encoded.
      InternalSetUserAndPassword(username == "" ? "!" : Convert.ToBase64String(Encoding.Unicode.GetBytes(username)), Convert.ToBase64String(Encoding.Unicode.GetBytes(password)));
    }

    public void StartNotifications()
    {
      // Notifications log in with the credentials set by SetUserAndPassword, so that must be
      // called first.
      sconns.ConnectToAllServers(cbha.ClientCredentials.UserName.UserName, cbha.ClientCredentials.UserName.Password);
    }

    public ClientStatEnum ClientStats() => sconns.ClientStats();
    public void DisconnectAll() => sconns.DisconnectAll();
    public string GetClientInfos() => sconns.GetClientInfos();
    public string GetPoctyKlientu() => sconns.GetPoctyKlientu();
    /// <summary>
    /// This goes to cbha rather than sconns, so it does not depend on StartNotifications having
    /// been called.
    /// </summary>
    public bool TryPassSWDevice(int authentdeviceid, JalnoTro.AuthType authtype) => cbha.TryPassSWDevice(authentdeviceid, authtype);
    public IEnumerable<string> GetAddins() => cbha.GetAddins();

    public async Task<bool> UploadOfflineAuthorizationAsync(int controllerid, bool onlyifdifferent)
    {
      var result = await cbha.UploadOfflineAuthorizationAsync(controllerid, onlyifdifferent);
      switch (result)
      {
        // AlreadyUploaded maps to false, which happens when onlyifdifferent finds no change; any
        // other result besides Success throws.
        case ArduinoUploadResult.AlreadyUploaded: return false;
        case ArduinoUploadResult.Success: return true;
        // The exception message names the unexpected enum value, which makes any new or failing
        // result visible to the caller.
        default: throw new ApplicationException($"UploadOfflineAuthorization ended with unexpected result {result}");
      }
    }
    public Task DownloadAuthLogsFromDeviceAsync(int controllerid) => cbha.DownloadAuthLogsFromDeviceAsync(controllerid);
    /// <summary>
    /// Each service item is wrapped in a new ControllerInfo, and the array keeps the order the
    /// service returned.
    /// </summary>
    public async Task<ControllerInfo[]> GetConnectedControllersAsync()
    => (await cbha.GetConnectedControllersAsync())
      .Select(ci => new ControllerInfo(ci))
      .ToArray();
    public byte[] GetPublicData(byte[] controller) => cbha.GetPublicData(controller);
    public void SetPublicData(byte[] controller, byte[] pubData) => cbha.SetPublicData(controller, pubData);
    public MilaLio.SimulationSettings GetSimulatedNetworkConditions() => cbha.GetSimulatedNetworkConditions();
    public void SimulateNetworkConditions(MilaLio.SimulationSettings settings) => cbha.SimulateNetworkConditions(settings);
    /// <summary>
    /// All three out values come from cbha unchanged.
    /// </summary>
    public DateTime? GetLastOperation(out string area, out string activity, out string svgicon) => cbha.GetLastOperation(out area, out activity, out svgicon);
    public void KickAll() => sconns.KickAll();
    /// <summary>
    /// The two strings are packed into one LicenceClientProperties object, and the getter below
    /// unpacks the same two fields.
    /// </summary>
    public void SetLicenceProperties(string ExternalID, string Note) => cbha.SetLicenceProperties(new MilaLio.LicenceClientProperties { ExternalID = ExternalID, Note = Note });
    public (string ExternalID, string Note) GetLicenceProperties()
    {
      var lcps = cbha.GetLicenceProperties();
      return (lcps.ExternalID, lcps.Note);
    }
    public void RestoreDB(string backupPath, int position) => cbha.RestoreDB(backupPath, position);
    public void RefreshLicence() => cbha.RefreshLicence();
    /// <summary>
    /// The service is called at once, but the projection to (id, name) tuples runs only when the
    /// result is enumerated.
    /// </summary>
    public IEnumerable<(int, string)> GetPassableAuthDevices() => cbha.GetPassableAuthDevices().Select(pad => (pad.authentdeviceid, pad.name));
    public bool TryPassAuthDevice(int authentdeviceid) => cbha.TryPassAuthDevice(authentdeviceid);

    /// <summary>
    /// Explicit implementation only forwards to the base class method of the same name, reachable
    /// through the interface.
    /// </summary>
    ushort? ICSBehereSrvConnection.OpenLantavexDoor_HandleControllerNotConnected(byte[] controllerid, ushort timeout, Action<string> handler)
      => base.OpenLantavexDoor_HandleControllerNotConnected(controllerid, timeout, handler);
  }



}
