/*
 * Declares the client-side contract for a server connection: events raised for authentications,
 * signals, state updates, door openings, other messages and connection errors. It also declares
 * calls that set credentials, start notifications, report and drop clients, pass software devices,
 * upload and download controller data, read and write public controller data, simulate network
 * conditions, manage licence properties and restore a database backup. It extends
 * ICSBehereSrvConnectionBase, so implementers also owe that base's members.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

using JalnoTro;

using MilaLio;

using Grpc.Core;


using DeviceId = System.Int32;
using CardId = System.String;
using PersonId = System.Int32;
using RuleId = System.Int32;
using AuthenticationTypeId = System.Int32;
using ControlPointId = System.Int32;
using Csbehere.Utils;

namespace CalteTo
{
    public interface ICSBehereSrvConnection : ICSBehereSrvConnectionBase
    {
        ushort? OpenLantavexDoor_HandleControllerNotConnected(Byte[] controllerid, ushort timeout, Action<string> handler);
        event EventHandler<AuthenticationEventArgs> OnAuthentication;
        event EventHandler<SignalEventArgs> OnSignal;
        event EventHandler<EventArgs> OnUpdateState;
        event EventHandler<OtherEventArgs> OnOther;
        event EventHandler<DoorOpeningEventArgs> OnDoorOpening;
        event EventHandler<OtherEventArgs> OnConnectError;

        void SetUserAndPassword(string username, string password);
        void StartNotifications();
        ClientStatEnum ClientStats();
        void DisconnectAll();
        string GetClientInfos();
        string GetPoctyKlientu();
        bool TryPassSWDevice(DeviceId authentdeviceid, AuthType authtype);
        IEnumerable<string> GetAddins();
        Task<bool> UploadOfflineAuthorizationAsync(int controllerid, bool onlyifdifferent);
        Task DownloadAuthLogsFromDeviceAsync(int controllerid);
        Task<ControllerInfo[]> GetConnectedControllersAsync();
        /// <summary>
        /// Controllers are addressed by int in the async upload and download calls but by byte
        /// array here, in SetPublicData and in OpenLantavexDoor_HandleControllerNotConnected, so
        /// callers must hold the matching form.
        /// </summary>
        byte[] GetPublicData(byte[] controller);
        void SetPublicData(byte[] controller, byte[] pubData);
        SimulationSettings GetSimulatedNetworkConditions();
        void SimulateNetworkConditions(SimulationSettings settings);
        DateTime? GetLastOperation(out string area, out string activity, out string svgicon);
        void KickAll();
        void SetLicenceProperties(string ExternalID, string Note);
        (string ExternalID, string Note) GetLicenceProperties();
        void RestoreDB(string backupPath, int position);
        void RefreshLicence();
        IEnumerable<(int Id, string Name)> GetPassableAuthDevices();
        bool TryPassAuthDevice(int authentdeviceid);
    }
}
