/*
 * Declares the operations and notification events the dashboard uses to talk to the server. These
 * cover the connection lifecycle, status texts, controller and licence operations, and
 * network-condition simulation. Notifications reach callers through the events after
 * StartNotifications, and DisconnectAll ends them.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalteTo {
  public interface ICSBehereSrvConnection: ICSBehereSrvConnectionBase {
    ushort? OpenLantavexDoor_HandleControllerNotConnected(byte[] controllerid, ushort timeout, Action<string> handler);

    event EventHandler<AuthenticationEventArgs> OnAuthentication;
    event EventHandler<SignalEventArgs> OnSignal;
    event EventHandler<EventArgs> OnUpdateState;
    event EventHandler<OtherEventArgs> OnOther;
    event EventHandler<DoorOpeningEventArgs> OnDoorOpening;
    event EventHandler<OtherEventArgs> OnConnectError;

    void SetUserAndPassword(string username, string password);
    /// <summary>
    /// The gRPC implementation throws while an earlier subscription stream is still held.
    /// </summary>
    void StartNotifications();
    ClientStatEnum ClientStats();
    void DisconnectAll();
    string GetClientInfos(); // ala formular spojeni
    string GetPoctyKlientu(); // ala password page info

    bool TryPassSWDevice(int authentdeviceid, JalnoTro.AuthType authtype); // nove
    IEnumerable<string> GetAddins(); // ala main form info

    /// <summary>
    /// The gRPC implementation returns the server's answer when onlyifdifferent is true, and true
    /// for a completed forced upload.
    /// </summary>
    Task<bool> UploadOfflineAuthorizationAsync(int controllerid, bool onlyifdifferent);
    Task DownloadAuthLogsFromDeviceAsync(int controllerid);

    Task<ControllerInfo[]> GetConnectedControllersAsync();

    byte[] GetPublicData(byte[] controller);
    void SetPublicData(byte[] controller, byte[] pubData);

    MilaLio.SimulationSettings GetSimulatedNetworkConditions();
    void SimulateNetworkConditions(MilaLio.SimulationSettings settings);
    DateTime? GetLastOperation(out string area, out string activity, out string svgicon);

    void KickAll();

    void SetLicenceProperties(string ExternalID, string Note);
    (string ExternalID, string Note) GetLicenceProperties();
    void RestoreDB(string backupPath, int position);
    void RefreshLicence();
    IEnumerable<(int, string)> GetPassableAuthDevices();
    bool TryPassAuthDevice(int authentdeviceid);
  }
}
