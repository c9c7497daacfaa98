/*
 * WCF service contract, extending ICSBeHereBaseAccess, through which clients reach the server. It
 * covers connection settings, door and controller commands, licensing, transfer of offline
 * authorizations and logs, database backup and restore, network simulation and terminal button
 * passes. FaultContract attributes list the typed faults an operation may return; operations
 * without one can send clients only untyped faults.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Net;
using MilaLio;
using CutterProtocol2;

namespace csbeheresrv
{
    [ServiceContract]
    public interface ICSBeHereAccess : ICSBeHereBaseAccess
    {
        [OperationContract]
        [FaultContract(typeof(CsBeHereLicensingFault))]
        string GetSqlConnectionString();

        [OperationContract]
        IPAddress GetIpAddress();

        /// <summary>
        /// This function sends open command and returns the time that was configured at the controller
        /// </summary>
        /// <param name="controllerid"></param>
        /// <param name="timeout"></param>
        [OperationContract]
        [FaultContract(typeof(ControllerCommunicationFault))]
        [FaultContract(typeof(InvalidUserFault))]
        [FaultContract(typeof(AccessDeniedFault))]
        UInt16 OpenLantavexDoor(Byte[] controllerid, UInt16 timeout);

        /// <summary>
        /// Controllers are identified here by Byte[], while UploadOfflineAuthorization and
        /// DownloadAuthLogsFromDevice take an Int32 controllerid, so callers must use the form each
        /// operation expects.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ControllerCommunicationFault))]
        Byte[] GetPublicData(Byte[] controller);

        [OperationContract]
        [FaultContract(typeof(ControllerCommunicationFault))]
        void SetPublicData(Byte[] controller, Byte[] pubData);

        /// <summary>
        /// The result is nullable, so callers must handle a reply with no date.
        /// </summary>
        [OperationContract]
        DateTime? LicenseValidTo();

        [OperationContract]
        void RefreshLicence();

        [OperationContract]
        List<String> GetAddins();

        [OperationContract]
        LicenceClientProperties GetLicenceProperties();

        [OperationContract]
        void SetLicenceProperties(LicenceClientProperties properties);

        [OperationContract]
        [FaultContract(typeof(ControllerOfflineAuthorizationFault))]
        OfflineAuthorization.ArduinoUploadResult UploadOfflineAuthorization(Int32 controllerid, Boolean onlyifdifferent);

        [OperationContract]
        [FaultContract(typeof(ControllerOfflineAuthorizationFault))]
        void DownloadAuthLogsFromDevice(Int32 controllerid);

        [OperationContract]
        ControllerInfo[] GetConnectedControllers();

        [OperationContract]
        DbBackupInfo[] GetAllBackups();
        [OperationContract]
        void RestoreDB(String backupPath, Int32 position);

        [OperationContract]
        void BackupDB();

        /// <summary>
        /// SimulateNetworkConditions and GetSimulatedNetworkConditions form a set and get pair over
        /// the same SimulationSettings type.
        /// </summary>
        [OperationContract]
        void SimulateNetworkConditions(SimulationSettings settings);
        [OperationContract]
        SimulationSettings GetSimulatedNetworkConditions();
        
        /// <summary>
        /// The out parameter authenticationid travels back to the client in the reply message,
        /// together with the Boolean result.
        /// </summary>
        [OperationContract]        
        Boolean TryPassTerminalButton(Int32 terminalbuttonid, Int32 personkeyid, out Int32 authenticationid);
    }
}
