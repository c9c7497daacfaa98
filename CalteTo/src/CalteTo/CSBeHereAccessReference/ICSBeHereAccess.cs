namespace CalteTo.CSBeHereAccessReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CSBeHereAccessReference.ICSBeHereAccess")]
    public interface ICSBeHereAccess {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/DoWork", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/DoWorkResponse")]
        void DoWork();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/DoWork", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/DoWorkResponse")]
        System.Threading.Tasks.Task DoWorkAsync();
        
        // CODEGEN: Generating message contract since the wrapper name (GetLastOperationRequest) of message GetLastOperationRequest does not match the default value (GetLastOperation)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/GetLastOperation", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/GetLastOperationResponse")]
        GetLastOperationResponse GetLastOperation(GetLastOperationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/GetLastOperation", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/GetLastOperationResponse")]
        System.Threading.Tasks.Task<GetLastOperationResponse> GetLastOperationAsync(GetLastOperationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/GetSWDevices", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/GetSWDevicesResponse")]
        SWDevice[] GetSWDevices();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/GetSWDevices", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/GetSWDevicesResponse")]
        System.Threading.Tasks.Task<SWDevice[]> GetSWDevicesAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/TryPassSWDevice", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/TryPassSWDeviceResponse")]
        bool TryPassSWDevice(int authentdeviceid, JalnoTro.AuthType authtype);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/TryPassSWDevice", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/TryPassSWDeviceResponse")]
        System.Threading.Tasks.Task<bool> TryPassSWDeviceAsync(int authentdeviceid, JalnoTro.AuthType authtype);
        
        // CODEGEN: Generating message contract since the wrapper name (GetBilanceRequest) of message GetBilanceRequest does not match the default value (GetBilance)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/GetBilance", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/GetBilanceResponse")]
        GetBilanceResponse GetBilance(GetBilanceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/GetBilance", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/GetBilanceResponse")]
        System.Threading.Tasks.Task<GetBilanceResponse> GetBilanceAsync(GetBilanceRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetFirstActivityOfTodayRequest) of message GetFirstActivityOfTodayRequest does not match the default value (GetFirstActivityOfToday)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/GetFirstActivityOfToday", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/GetFirstActivityOfTodayResponse")]
        GetFirstActivityOfTodayResponse GetFirstActivityOfToday(GetFirstActivityOfTodayRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/GetFirstActivityOfToday", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/GetFirstActivityOfTodayResponse")]
        System.Threading.Tasks.Task<GetFirstActivityOfTodayResponse> GetFirstActivityOfTodayAsync(GetFirstActivityOfTodayRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/GetOpenableDoors", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/GetOpenableDoorsResponse")]
        DoorInfo[] GetOpenableDoors();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/GetOpenableDoors", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/GetOpenableDoorsResponse")]
        System.Threading.Tasks.Task<DoorInfo[]> GetOpenableDoorsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/OpenDoor", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/OpenDoorResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ControllerCommunicationFault), Action="http://tempuri.org/ICSBeHereBaseAccess/OpenDoorControllerCommunicationFaultFault", Name="ControllerCommunicationFault", Namespace="http://schemas.datacontract.org/2004/07/csbeheresrv")]
        void OpenDoor(int controllerid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/OpenDoor", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/OpenDoorResponse")]
        System.Threading.Tasks.Task OpenDoorAsync(int controllerid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/GetPassableAuthDevices", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/GetPassableAuthDevicesResponse")]
        AuthDeviceInfo[] GetPassableAuthDevices();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/GetPassableAuthDevices", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/GetPassableAuthDevicesResponse")]
        System.Threading.Tasks.Task<AuthDeviceInfo[]> GetPassableAuthDevicesAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/TryPassAuthDevice", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/TryPassAuthDeviceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ControllerCommunicationFault), Action="http://tempuri.org/ICSBeHereBaseAccess/TryPassAuthDeviceControllerCommunicationFaultFault", Name="ControllerCommunicationFault", Namespace="http://schemas.datacontract.org/2004/07/csbeheresrv")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvalidUserFault), Action="http://tempuri.org/ICSBeHereBaseAccess/TryPassAuthDeviceInvalidUserFaultFault", Name="InvalidUserFault", Namespace="http://schemas.datacontract.org/2004/07/csbeheresrv")]
        bool TryPassAuthDevice(int authentdeviceid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/TryPassAuthDevice", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/TryPassAuthDeviceResponse")]
        System.Threading.Tasks.Task<bool> TryPassAuthDeviceAsync(int authentdeviceid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/MobileAppActivities", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/MobileAppActivitiesResponse")]
        ActivityInfo[] MobileAppActivities();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/MobileAppActivities", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/MobileAppActivitiesResponse")]
        System.Threading.Tasks.Task<ActivityInfo[]> MobileAppActivitiesAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/MyActivities", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/MyActivitiesResponse")]
        ActivityList MyActivities(System.DateTime from, System.DateTime to);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/MyActivities", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/MyActivitiesResponse")]
        System.Threading.Tasks.Task<ActivityList> MyActivitiesAsync(System.DateTime from, System.DateTime to);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/MyActivitySums", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/MyActivitySumsResponse")]
        ActivitySum[] MyActivitySums(System.DateTime from, System.DateTime to);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/MyActivitySums", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/MyActivitySumsResponse")]
        System.Threading.Tasks.Task<ActivitySum[]> MyActivitySumsAsync(System.DateTime from, System.DateTime to);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/AllowedPassActivities", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/AllowedPassActivitiesResponse")]
        ActivityIdAndCaption[] AllowedPassActivities();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/AllowedPassActivities", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/AllowedPassActivitiesResponse")]
        System.Threading.Tasks.Task<ActivityIdAndCaption[]> AllowedPassActivitiesAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/AllowedBlockActivities", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/AllowedBlockActivitiesResponse")]
        ActivityIdAndCaption[] AllowedBlockActivities();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/AllowedBlockActivities", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/AllowedBlockActivitiesResponse")]
        System.Threading.Tasks.Task<ActivityIdAndCaption[]> AllowedBlockActivitiesAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/NewBlockPresence_FirstHalfDay", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/NewBlockPresence_FirstHalfDayResponse")]
        int NewBlockPresence_FirstHalfDay(int activityid, System.DateTime date, string note);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/NewBlockPresence_FirstHalfDay", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/NewBlockPresence_FirstHalfDayResponse")]
        System.Threading.Tasks.Task<int> NewBlockPresence_FirstHalfDayAsync(int activityid, System.DateTime date, string note);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/NewBlockPresence_SecondHalfDay", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/NewBlockPresence_SecondHalfDayResponse")]
        int NewBlockPresence_SecondHalfDay(int activityid, System.DateTime date, string note);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/NewBlockPresence_SecondHalfDay", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/NewBlockPresence_SecondHalfDayResponse")]
        System.Threading.Tasks.Task<int> NewBlockPresence_SecondHalfDayAsync(int activityid, System.DateTime date, string note);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/NewBlockPresence_MoreDays", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/NewBlockPresence_MoreDaysResponse")]
        int NewBlockPresence_MoreDays(int activityid, System.DateTime fromdate, System.DateTime todate, string note);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/NewBlockPresence_MoreDays", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/NewBlockPresence_MoreDaysResponse")]
        System.Threading.Tasks.Task<int> NewBlockPresence_MoreDaysAsync(int activityid, System.DateTime fromdate, System.DateTime todate, string note);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/DeleteBlockPresence", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/DeleteBlockPresenceResponse")]
        void DeleteBlockPresence(int vacationid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/DeleteBlockPresence", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/DeleteBlockPresenceResponse")]
        System.Threading.Tasks.Task DeleteBlockPresenceAsync(int vacationid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/NewPassPresence", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/NewPassPresenceResponse")]
        int NewPassPresence(int activityid, System.DateTime fromdatetime, System.Nullable<System.DateTime> todatetime, string note);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/NewPassPresence", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/NewPassPresenceResponse")]
        System.Threading.Tasks.Task<int> NewPassPresenceAsync(int activityid, System.DateTime fromdatetime, System.Nullable<System.DateTime> todatetime, string note);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/DeletePassPresence", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/DeletePassPresenceResponse")]
        int DeletePassPresence(System.DateTime fromdatetime, System.Nullable<System.DateTime> todatetime);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/DeletePassPresence", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/DeletePassPresenceResponse")]
        System.Threading.Tasks.Task<int> DeletePassPresenceAsync(System.DateTime fromdatetime, System.Nullable<System.DateTime> todatetime);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/EditPassPresence", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/EditPassPresenceResponse")]
        int EditPassPresence(System.DateTime oldfromdatetime, System.Nullable<System.DateTime> oldtodatetime, int activityid, System.DateTime newfromdatetime, System.Nullable<System.DateTime> newtodatetime, string note);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/EditPassPresence", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/EditPassPresenceResponse")]
        System.Threading.Tasks.Task<int> EditPassPresenceAsync(System.DateTime oldfromdatetime, System.Nullable<System.DateTime> oldtodatetime, int activityid, System.DateTime newfromdatetime, System.Nullable<System.DateTime> newtodatetime, string note);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/VacationInfo", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/VacationInfoResponse")]
        VacationInfo VacationInfo(int vacationid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/VacationInfo", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/VacationInfoResponse")]
        System.Threading.Tasks.Task<VacationInfo> VacationInfoAsync(int vacationid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/EditBlockPresence_FirstHalfDay", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/EditBlockPresence_FirstHalfDayResponse")]
        void EditBlockPresence_FirstHalfDay(int vacationid, int activityid, System.DateTime date, string note);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/EditBlockPresence_FirstHalfDay", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/EditBlockPresence_FirstHalfDayResponse")]
        System.Threading.Tasks.Task EditBlockPresence_FirstHalfDayAsync(int vacationid, int activityid, System.DateTime date, string note);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/EditBlockPresence_SecondHalfDay", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/EditBlockPresence_SecondHalfDayResponse")]
        void EditBlockPresence_SecondHalfDay(int vacationid, int activityid, System.DateTime date, string note);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/EditBlockPresence_SecondHalfDay", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/EditBlockPresence_SecondHalfDayResponse")]
        System.Threading.Tasks.Task EditBlockPresence_SecondHalfDayAsync(int vacationid, int activityid, System.DateTime date, string note);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/EditBlockPresence_MoreDays", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/EditBlockPresence_MoreDaysResponse")]
        void EditBlockPresence_MoreDays(int vacationid, int activityid, System.DateTime fromdate, System.DateTime todate, string note);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/EditBlockPresence_MoreDays", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/EditBlockPresence_MoreDaysResponse")]
        System.Threading.Tasks.Task EditBlockPresence_MoreDaysAsync(int vacationid, int activityid, System.DateTime fromdate, System.DateTime todate, string note);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/PersonStates", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/PersonStatesResponse")]
        PersonState[] PersonStates();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/PersonStates", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/PersonStatesResponse")]
        System.Threading.Tasks.Task<PersonState[]> PersonStatesAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/SetPassword", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/SetPasswordResponse")]
        void SetPassword(string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/SetPassword", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/SetPasswordResponse")]
        System.Threading.Tasks.Task SetPasswordAsync(string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/CanEditOwnPresence", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/CanEditOwnPresenceResponse")]
        bool CanEditOwnPresence();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereBaseAccess/CanEditOwnPresence", ReplyAction="http://tempuri.org/ICSBeHereBaseAccess/CanEditOwnPresenceResponse")]
        System.Threading.Tasks.Task<bool> CanEditOwnPresenceAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/GetSqlConnectionString", ReplyAction="http://tempuri.org/ICSBeHereAccess/GetSqlConnectionStringResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(CsBeHereLicensingFault), Action="http://tempuri.org/ICSBeHereAccess/GetSqlConnectionStringCsBeHereLicensingFaultFault", Name="CsBeHereLicensingFault", Namespace="http://schemas.datacontract.org/2004/07/csbeheresrv")]
        string GetSqlConnectionString();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/GetSqlConnectionString", ReplyAction="http://tempuri.org/ICSBeHereAccess/GetSqlConnectionStringResponse")]
        System.Threading.Tasks.Task<string> GetSqlConnectionStringAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/GetIpAddress", ReplyAction="http://tempuri.org/ICSBeHereAccess/GetIpAddressResponse")]
        System.Net.IPAddress GetIpAddress();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/GetIpAddress", ReplyAction="http://tempuri.org/ICSBeHereAccess/GetIpAddressResponse")]
        System.Threading.Tasks.Task<System.Net.IPAddress> GetIpAddressAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/OpenLantavexDoor", ReplyAction="http://tempuri.org/ICSBeHereAccess/OpenLantavexDoorResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ControllerCommunicationFault), Action="http://tempuri.org/ICSBeHereAccess/OpenLantavexDoorControllerCommunicationFaultFault", Name="ControllerCommunicationFault", Namespace="http://schemas.datacontract.org/2004/07/csbeheresrv")]
        ushort OpenLantavexDoor(byte[] controllerid, ushort timeout);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/OpenLantavexDoor", ReplyAction="http://tempuri.org/ICSBeHereAccess/OpenLantavexDoorResponse")]
        System.Threading.Tasks.Task<ushort> OpenLantavexDoorAsync(byte[] controllerid, ushort timeout);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/GetPublicData", ReplyAction="http://tempuri.org/ICSBeHereAccess/GetPublicDataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ControllerCommunicationFault), Action="http://tempuri.org/ICSBeHereAccess/GetPublicDataControllerCommunicationFaultFault", Name="ControllerCommunicationFault", Namespace="http://schemas.datacontract.org/2004/07/csbeheresrv")]
        byte[] GetPublicData(byte[] controller);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/GetPublicData", ReplyAction="http://tempuri.org/ICSBeHereAccess/GetPublicDataResponse")]
        System.Threading.Tasks.Task<byte[]> GetPublicDataAsync(byte[] controller);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/SetPublicData", ReplyAction="http://tempuri.org/ICSBeHereAccess/SetPublicDataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ControllerCommunicationFault), Action="http://tempuri.org/ICSBeHereAccess/SetPublicDataControllerCommunicationFaultFault", Name="ControllerCommunicationFault", Namespace="http://schemas.datacontract.org/2004/07/csbeheresrv")]
        void SetPublicData(byte[] controller, byte[] pubData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/SetPublicData", ReplyAction="http://tempuri.org/ICSBeHereAccess/SetPublicDataResponse")]
        System.Threading.Tasks.Task SetPublicDataAsync(byte[] controller, byte[] pubData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/LicenseValidTo", ReplyAction="http://tempuri.org/ICSBeHereAccess/LicenseValidToResponse")]
        System.Nullable<System.DateTime> LicenseValidTo();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/LicenseValidTo", ReplyAction="http://tempuri.org/ICSBeHereAccess/LicenseValidToResponse")]
        System.Threading.Tasks.Task<System.Nullable<System.DateTime>> LicenseValidToAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/RefreshLicence", ReplyAction="http://tempuri.org/ICSBeHereAccess/RefreshLicenceResponse")]
        void RefreshLicence();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/RefreshLicence", ReplyAction="http://tempuri.org/ICSBeHereAccess/RefreshLicenceResponse")]
        System.Threading.Tasks.Task RefreshLicenceAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/GetAddins", ReplyAction="http://tempuri.org/ICSBeHereAccess/GetAddinsResponse")]
        string[] GetAddins();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/GetAddins", ReplyAction="http://tempuri.org/ICSBeHereAccess/GetAddinsResponse")]
        System.Threading.Tasks.Task<string[]> GetAddinsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/GetLicenceProperties", ReplyAction="http://tempuri.org/ICSBeHereAccess/GetLicencePropertiesResponse")]
        MilaLio.LicenceClientProperties GetLicenceProperties();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/GetLicenceProperties", ReplyAction="http://tempuri.org/ICSBeHereAccess/GetLicencePropertiesResponse")]
        System.Threading.Tasks.Task<MilaLio.LicenceClientProperties> GetLicencePropertiesAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/SetLicenceProperties", ReplyAction="http://tempuri.org/ICSBeHereAccess/SetLicencePropertiesResponse")]
        void SetLicenceProperties(MilaLio.LicenceClientProperties properties);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/SetLicenceProperties", ReplyAction="http://tempuri.org/ICSBeHereAccess/SetLicencePropertiesResponse")]
        System.Threading.Tasks.Task SetLicencePropertiesAsync(MilaLio.LicenceClientProperties properties);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/UploadOfflineAuthorization", ReplyAction="http://tempuri.org/ICSBeHereAccess/UploadOfflineAuthorizationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ControllerOfflineAuthorizationFault), Action="http://tempuri.org/ICSBeHereAccess/UploadOfflineAuthorizationControllerOfflineAuthorizationFaultF" +
            "ault", Name="ControllerOfflineAuthorizationFault", Namespace="http://schemas.datacontract.org/2004/07/csbeheresrv")]
        ArduinoUploadResult UploadOfflineAuthorization(int controllerid, bool onlyifdifferent);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/UploadOfflineAuthorization", ReplyAction="http://tempuri.org/ICSBeHereAccess/UploadOfflineAuthorizationResponse")]
        System.Threading.Tasks.Task<ArduinoUploadResult> UploadOfflineAuthorizationAsync(int controllerid, bool onlyifdifferent);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/DownloadAuthLogsFromDevice", ReplyAction="http://tempuri.org/ICSBeHereAccess/DownloadAuthLogsFromDeviceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ControllerOfflineAuthorizationFault), Action="http://tempuri.org/ICSBeHereAccess/DownloadAuthLogsFromDeviceControllerOfflineAuthorizati" +
            "onFaultFault", Name="ControllerOfflineAuthorizationFault", Namespace="http://schemas.datacontract.org/2004/07/csbeheresrv")]
        void DownloadAuthLogsFromDevice(int controllerid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/DownloadAuthLogsFromDevice", ReplyAction="http://tempuri.org/ICSBeHereAccess/DownloadAuthLogsFromDeviceResponse")]
        System.Threading.Tasks.Task DownloadAuthLogsFromDeviceAsync(int controllerid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/GetConnectedControllers", ReplyAction="http://tempuri.org/ICSBeHereAccess/GetConnectedControllersResponse")]
        ControllerInfo[] GetConnectedControllers();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/GetConnectedControllers", ReplyAction="http://tempuri.org/ICSBeHereAccess/GetConnectedControllersResponse")]
        System.Threading.Tasks.Task<ControllerInfo[]> GetConnectedControllersAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/GetAllBackups", ReplyAction="http://tempuri.org/ICSBeHereAccess/GetAllBackupsResponse")]
        DbBackupInfo[] GetAllBackups();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/GetAllBackups", ReplyAction="http://tempuri.org/ICSBeHereAccess/GetAllBackupsResponse")]
        System.Threading.Tasks.Task<DbBackupInfo[]> GetAllBackupsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/RestoreDB", ReplyAction="http://tempuri.org/ICSBeHereAccess/RestoreDBResponse")]
        void RestoreDB(string backupPath, int position);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/RestoreDB", ReplyAction="http://tempuri.org/ICSBeHereAccess/RestoreDBResponse")]
        System.Threading.Tasks.Task RestoreDBAsync(string backupPath, int position);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/BackupDB", ReplyAction="http://tempuri.org/ICSBeHereAccess/BackupDBResponse")]
        void BackupDB();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/BackupDB", ReplyAction="http://tempuri.org/ICSBeHereAccess/BackupDBResponse")]
        System.Threading.Tasks.Task BackupDBAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/SimulateNetworkConditions", ReplyAction="http://tempuri.org/ICSBeHereAccess/SimulateNetworkConditionsResponse")]
        void SimulateNetworkConditions(MilaLio.SimulationSettings settings);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/SimulateNetworkConditions", ReplyAction="http://tempuri.org/ICSBeHereAccess/SimulateNetworkConditionsResponse")]
        System.Threading.Tasks.Task SimulateNetworkConditionsAsync(MilaLio.SimulationSettings settings);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/GetSimulatedNetworkConditions", ReplyAction="http://tempuri.org/ICSBeHereAccess/GetSimulatedNetworkConditionsResponse")]
        MilaLio.SimulationSettings GetSimulatedNetworkConditions();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/GetSimulatedNetworkConditions", ReplyAction="http://tempuri.org/ICSBeHereAccess/GetSimulatedNetworkConditionsResponse")]
        System.Threading.Tasks.Task<MilaLio.SimulationSettings> GetSimulatedNetworkConditionsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/TryPassTerminalButton", ReplyAction="http://tempuri.org/ICSBeHereAccess/TryPassTerminalButtonResponse")]
        TryPassTerminalButtonResponse TryPassTerminalButton(TryPassTerminalButtonRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICSBeHereAccess/TryPassTerminalButton", ReplyAction="http://tempuri.org/ICSBeHereAccess/TryPassTerminalButtonResponse")]
        System.Threading.Tasks.Task<TryPassTerminalButtonResponse> TryPassTerminalButtonAsync(TryPassTerminalButtonRequest request);
    }
}
