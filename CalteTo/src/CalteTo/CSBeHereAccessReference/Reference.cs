namespace CalteTo.CSBeHereAccessReference {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DbBackupInfo", Namespace="http://schemas.datacontract.org/2004/07/csbeheresrv")]
    [System.SerializableAttribute()]
    public class DbBackupInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BackupDescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime BackupStartDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FullPathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsFaultedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private short PositionField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BackupDescription {
            get {
                return this.BackupDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.BackupDescriptionField, value) != true)) {
                    this.BackupDescriptionField = value;
                    this.RaisePropertyChanged("BackupDescription");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime BackupStartDate {
            get {
                return this.BackupStartDateField;
            }
            set {
                if ((this.BackupStartDateField.Equals(value) != true)) {
                    this.BackupStartDateField = value;
                    this.RaisePropertyChanged("BackupStartDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FullPath {
            get {
                return this.FullPathField;
            }
            set {
                if ((object.ReferenceEquals(this.FullPathField, value) != true)) {
                    this.FullPathField = value;
                    this.RaisePropertyChanged("FullPath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsFaulted {
            get {
                return this.IsFaultedField;
            }
            set {
                if ((this.IsFaultedField.Equals(value) != true)) {
                    this.IsFaultedField = value;
                    this.RaisePropertyChanged("IsFaulted");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public short Position {
            get {
                return this.PositionField;
            }
            set {
                if ((this.PositionField.Equals(value) != true)) {
                    this.PositionField = value;
                    this.RaisePropertyChanged("Position");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

namespace CalteTo.CSBeHereAccessReference {
    // CalteTo.CalteTo is a class; the generated names below mean the namespace.
    using CalteTo = global::CalteTo;
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLastOperation", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetLastOperationRequest {
        
        public GetLastOperationRequest() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLastOperationResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetLastOperationResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Nullable<System.DateTime> time;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string area;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string activity;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string activitysvgicon;
        
        public GetLastOperationResponse() {
        }
        
        public GetLastOperationResponse(System.Nullable<System.DateTime> time, string area, string activity, string activitysvgicon) {
            this.time = time;
            this.area = area;
            this.activity = activity;
            this.activitysvgicon = activitysvgicon;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetBilance", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetBilanceRequest {
        
        public GetBilanceRequest() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetBilanceResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetBilanceResponse {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.TimeSpan previousdays;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public System.TimeSpan today;
        
        public GetBilanceResponse() {
        }
        
        public GetBilanceResponse(System.TimeSpan previousdays, System.TimeSpan today) {
            this.previousdays = previousdays;
            this.today = today;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFirstActivityOfToday", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetFirstActivityOfTodayRequest {
        
        public GetFirstActivityOfTodayRequest() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFirstActivityOfTodayResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetFirstActivityOfTodayResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Nullable<System.DateTime> starttime;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public System.Nullable<int> activityid;
        
        public GetFirstActivityOfTodayResponse() {
        }
        
        public GetFirstActivityOfTodayResponse(System.Nullable<System.DateTime> starttime, System.Nullable<int> activityid) {
            this.starttime = starttime;
            this.activityid = activityid;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="TryPassTerminalButton", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class TryPassTerminalButtonRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int terminalbuttonid;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public int personkeyid;
        
        public TryPassTerminalButtonRequest() {
        }
        
        public TryPassTerminalButtonRequest(int terminalbuttonid, int personkeyid) {
            this.terminalbuttonid = terminalbuttonid;
            this.personkeyid = personkeyid;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="TryPassTerminalButtonResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class TryPassTerminalButtonResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool TryPassTerminalButtonResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public int authenticationid;
        
        public TryPassTerminalButtonResponse() {
        }
        
        public TryPassTerminalButtonResponse(bool TryPassTerminalButtonResult, int authenticationid) {
            this.TryPassTerminalButtonResult = TryPassTerminalButtonResult;
            this.authenticationid = authenticationid;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class CSBeHereAccessClient : System.ServiceModel.ClientBase<ICSBeHereAccess>, ICSBeHereAccess {
        
        public CSBeHereAccessClient() {
        }
        
        public CSBeHereAccessClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public CSBeHereAccessClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CSBeHereAccessClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CSBeHereAccessClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void DoWork() {
            base.Channel.DoWork();
        }
        
        public System.Threading.Tasks.Task DoWorkAsync() {
            return base.Channel.DoWorkAsync();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CalteTo.CSBeHereAccessReference.GetLastOperationResponse CalteTo.CSBeHereAccessReference.ICSBeHereAccess.GetLastOperation(CalteTo.CSBeHereAccessReference.GetLastOperationRequest request) {
            return base.Channel.GetLastOperation(request);
        }
        
        public System.Nullable<System.DateTime> GetLastOperation(out string area, out string activity, out string activitysvgicon) {
            CalteTo.CSBeHereAccessReference.GetLastOperationRequest inValue = new CalteTo.CSBeHereAccessReference.GetLastOperationRequest();
            CalteTo.CSBeHereAccessReference.GetLastOperationResponse retVal = ((CalteTo.CSBeHereAccessReference.ICSBeHereAccess)(this)).GetLastOperation(inValue);
            area = retVal.area;
            activity = retVal.activity;
            activitysvgicon = retVal.activitysvgicon;
            return retVal.time;
        }
        
        public System.Threading.Tasks.Task<CalteTo.CSBeHereAccessReference.GetLastOperationResponse> GetLastOperationAsync(CalteTo.CSBeHereAccessReference.GetLastOperationRequest request) {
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
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CalteTo.CSBeHereAccessReference.GetBilanceResponse CalteTo.CSBeHereAccessReference.ICSBeHereAccess.GetBilance(CalteTo.CSBeHereAccessReference.GetBilanceRequest request) {
            return base.Channel.GetBilance(request);
        }
        
        public System.TimeSpan GetBilance(out System.TimeSpan today) {
            CalteTo.CSBeHereAccessReference.GetBilanceRequest inValue = new CalteTo.CSBeHereAccessReference.GetBilanceRequest();
            CalteTo.CSBeHereAccessReference.GetBilanceResponse retVal = ((CalteTo.CSBeHereAccessReference.ICSBeHereAccess)(this)).GetBilance(inValue);
            today = retVal.today;
            return retVal.previousdays;
        }
        
        public System.Threading.Tasks.Task<CalteTo.CSBeHereAccessReference.GetBilanceResponse> GetBilanceAsync(CalteTo.CSBeHereAccessReference.GetBilanceRequest request) {
            return base.Channel.GetBilanceAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CalteTo.CSBeHereAccessReference.GetFirstActivityOfTodayResponse CalteTo.CSBeHereAccessReference.ICSBeHereAccess.GetFirstActivityOfToday(CalteTo.CSBeHereAccessReference.GetFirstActivityOfTodayRequest request) {
            return base.Channel.GetFirstActivityOfToday(request);
        }
        
        public System.Nullable<System.DateTime> GetFirstActivityOfToday(out System.Nullable<int> activityid) {
            CalteTo.CSBeHereAccessReference.GetFirstActivityOfTodayRequest inValue = new CalteTo.CSBeHereAccessReference.GetFirstActivityOfTodayRequest();
            CalteTo.CSBeHereAccessReference.GetFirstActivityOfTodayResponse retVal = ((CalteTo.CSBeHereAccessReference.ICSBeHereAccess)(this)).GetFirstActivityOfToday(inValue);
            activityid = retVal.activityid;
            return retVal.starttime;
        }
        
        public System.Threading.Tasks.Task<CalteTo.CSBeHereAccessReference.GetFirstActivityOfTodayResponse> GetFirstActivityOfTodayAsync(CalteTo.CSBeHereAccessReference.GetFirstActivityOfTodayRequest request) {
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
        
        public int NewPassPresence(int activityid, System.DateTime fromdatetime, System.Nullable<System.DateTime> todatetime, string note) {
            return base.Channel.NewPassPresence(activityid, fromdatetime, todatetime, note);
        }
        
        public System.Threading.Tasks.Task<int> NewPassPresenceAsync(int activityid, System.DateTime fromdatetime, System.Nullable<System.DateTime> todatetime, string note) {
            return base.Channel.NewPassPresenceAsync(activityid, fromdatetime, todatetime, note);
        }
        
        public int DeletePassPresence(System.DateTime fromdatetime, System.Nullable<System.DateTime> todatetime) {
            return base.Channel.DeletePassPresence(fromdatetime, todatetime);
        }
        
        public System.Threading.Tasks.Task<int> DeletePassPresenceAsync(System.DateTime fromdatetime, System.Nullable<System.DateTime> todatetime) {
            return base.Channel.DeletePassPresenceAsync(fromdatetime, todatetime);
        }
        
        public int EditPassPresence(System.DateTime oldfromdatetime, System.Nullable<System.DateTime> oldtodatetime, int activityid, System.DateTime newfromdatetime, System.Nullable<System.DateTime> newtodatetime, string note) {
            return base.Channel.EditPassPresence(oldfromdatetime, oldtodatetime, activityid, newfromdatetime, newtodatetime, note);
        }
        
        public System.Threading.Tasks.Task<int> EditPassPresenceAsync(System.DateTime oldfromdatetime, System.Nullable<System.DateTime> oldtodatetime, int activityid, System.DateTime newfromdatetime, System.Nullable<System.DateTime> newtodatetime, string note) {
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
        
        public string GetSqlConnectionString() {
            return base.Channel.GetSqlConnectionString();
        }
        
        public System.Threading.Tasks.Task<string> GetSqlConnectionStringAsync() {
            return base.Channel.GetSqlConnectionStringAsync();
        }
        
        public System.Net.IPAddress GetIpAddress() {
            return base.Channel.GetIpAddress();
        }
        
        public System.Threading.Tasks.Task<System.Net.IPAddress> GetIpAddressAsync() {
            return base.Channel.GetIpAddressAsync();
        }
        
        public ushort OpenLantavexDoor(byte[] controllerid, ushort timeout) {
            return base.Channel.OpenLantavexDoor(controllerid, timeout);
        }
        
        public System.Threading.Tasks.Task<ushort> OpenLantavexDoorAsync(byte[] controllerid, ushort timeout) {
            return base.Channel.OpenLantavexDoorAsync(controllerid, timeout);
        }
        
        public byte[] GetPublicData(byte[] controller) {
            return base.Channel.GetPublicData(controller);
        }
        
        public System.Threading.Tasks.Task<byte[]> GetPublicDataAsync(byte[] controller) {
            return base.Channel.GetPublicDataAsync(controller);
        }
        
        public void SetPublicData(byte[] controller, byte[] pubData) {
            base.Channel.SetPublicData(controller, pubData);
        }
        
        public System.Threading.Tasks.Task SetPublicDataAsync(byte[] controller, byte[] pubData) {
            return base.Channel.SetPublicDataAsync(controller, pubData);
        }
        
        public System.Nullable<System.DateTime> LicenseValidTo() {
            return base.Channel.LicenseValidTo();
        }
        
        public System.Threading.Tasks.Task<System.Nullable<System.DateTime>> LicenseValidToAsync() {
            return base.Channel.LicenseValidToAsync();
        }
        
        public void RefreshLicence() {
            base.Channel.RefreshLicence();
        }
        
        public System.Threading.Tasks.Task RefreshLicenceAsync() {
            return base.Channel.RefreshLicenceAsync();
        }
        
        public string[] GetAddins() {
            return base.Channel.GetAddins();
        }
        
        public System.Threading.Tasks.Task<string[]> GetAddinsAsync() {
            return base.Channel.GetAddinsAsync();
        }
        
        public MilaLio.LicenceClientProperties GetLicenceProperties() {
            return base.Channel.GetLicenceProperties();
        }
        
        public System.Threading.Tasks.Task<MilaLio.LicenceClientProperties> GetLicencePropertiesAsync() {
            return base.Channel.GetLicencePropertiesAsync();
        }
        
        public void SetLicenceProperties(MilaLio.LicenceClientProperties properties) {
            base.Channel.SetLicenceProperties(properties);
        }
        
        public System.Threading.Tasks.Task SetLicencePropertiesAsync(MilaLio.LicenceClientProperties properties) {
            return base.Channel.SetLicencePropertiesAsync(properties);
        }
        
        public ArduinoUploadResult UploadOfflineAuthorization(int controllerid, bool onlyifdifferent) {
            return base.Channel.UploadOfflineAuthorization(controllerid, onlyifdifferent);
        }
        
        public System.Threading.Tasks.Task<ArduinoUploadResult> UploadOfflineAuthorizationAsync(int controllerid, bool onlyifdifferent) {
            return base.Channel.UploadOfflineAuthorizationAsync(controllerid, onlyifdifferent);
        }
        
        public void DownloadAuthLogsFromDevice(int controllerid) {
            base.Channel.DownloadAuthLogsFromDevice(controllerid);
        }
        
        public System.Threading.Tasks.Task DownloadAuthLogsFromDeviceAsync(int controllerid) {
            return base.Channel.DownloadAuthLogsFromDeviceAsync(controllerid);
        }
        
        public ControllerInfo[] GetConnectedControllers() {
            return base.Channel.GetConnectedControllers();
        }
        
        public System.Threading.Tasks.Task<ControllerInfo[]> GetConnectedControllersAsync() {
            return base.Channel.GetConnectedControllersAsync();
        }
        
        public DbBackupInfo[] GetAllBackups() {
            return base.Channel.GetAllBackups();
        }
        
        public System.Threading.Tasks.Task<DbBackupInfo[]> GetAllBackupsAsync() {
            return base.Channel.GetAllBackupsAsync();
        }
        
        public void RestoreDB(string backupPath, int position) {
            base.Channel.RestoreDB(backupPath, position);
        }
        
        public System.Threading.Tasks.Task RestoreDBAsync(string backupPath, int position) {
            return base.Channel.RestoreDBAsync(backupPath, position);
        }
        
        public void BackupDB() {
            base.Channel.BackupDB();
        }
        
        public System.Threading.Tasks.Task BackupDBAsync() {
            return base.Channel.BackupDBAsync();
        }
        
        public void SimulateNetworkConditions(MilaLio.SimulationSettings settings) {
            base.Channel.SimulateNetworkConditions(settings);
        }
        
        public System.Threading.Tasks.Task SimulateNetworkConditionsAsync(MilaLio.SimulationSettings settings) {
            return base.Channel.SimulateNetworkConditionsAsync(settings);
        }
        
        public MilaLio.SimulationSettings GetSimulatedNetworkConditions() {
            return base.Channel.GetSimulatedNetworkConditions();
        }
        
        public System.Threading.Tasks.Task<MilaLio.SimulationSettings> GetSimulatedNetworkConditionsAsync() {
            return base.Channel.GetSimulatedNetworkConditionsAsync();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CalteTo.CSBeHereAccessReference.TryPassTerminalButtonResponse CalteTo.CSBeHereAccessReference.ICSBeHereAccess.TryPassTerminalButton(CalteTo.CSBeHereAccessReference.TryPassTerminalButtonRequest request) {
            return base.Channel.TryPassTerminalButton(request);
        }
        
        public bool TryPassTerminalButton(int terminalbuttonid, int personkeyid, out int authenticationid) {
            CalteTo.CSBeHereAccessReference.TryPassTerminalButtonRequest inValue = new CalteTo.CSBeHereAccessReference.TryPassTerminalButtonRequest();
            inValue.terminalbuttonid = terminalbuttonid;
            inValue.personkeyid = personkeyid;
            CalteTo.CSBeHereAccessReference.TryPassTerminalButtonResponse retVal = ((CalteTo.CSBeHereAccessReference.ICSBeHereAccess)(this)).TryPassTerminalButton(inValue);
            authenticationid = retVal.authenticationid;
            return retVal.TryPassTerminalButtonResult;
        }
        
        public System.Threading.Tasks.Task<CalteTo.CSBeHereAccessReference.TryPassTerminalButtonResponse> TryPassTerminalButtonAsync(CalteTo.CSBeHereAccessReference.TryPassTerminalButtonRequest request) {
            return base.Channel.TryPassTerminalButtonAsync(request);
        }
    }
}

namespace CalteTo.CSBeHereAccessReference {
    using System.Runtime.Serialization;

    // Data and fault contracts of csbeheresrv (csbeheresrvTypes.cs), as the service serializes them.
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/csbeheresrv")]
    public class ControllerCommunicationFault {
        [DataMember] public byte[] ControllerId { get; set; }
        [DataMember] public string FunctionName { get; set; }
        [DataMember] public System.ServiceModel.ExceptionDetail Exception { get; set; }
    }

    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/csbeheresrv")]
    public class InvalidUserFault { }

    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/csbeheresrv")]
    public class CsBeHereLicensingFault {
        [DataMember] public string Message { get; set; }
        [DataMember] public int? CustomerID { get; set; }
        [DataMember] public int? LicenceID { get; set; }
    }

    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/csbeheresrv")]
    public class ControllerOfflineAuthorizationFault {
        [DataMember] public int ControllerID { get; set; }
    }

    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/csbeheresrv")]
    public class SWDevice {
        [DataMember] public string name;
        [DataMember] public int authentdeviceid;
        [DataMember] public int? areacolor;
        [DataMember] public int? areaid;
    }

    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/csbeheresrv")]
    public class DoorInfo {
        [DataMember] public string name;
        [DataMember] public int controllerid;
        [DataMember] public int opentime;
    }

    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/csbeheresrv")]
    public class AuthDeviceInfo {
        [DataMember] public string name;
        [DataMember] public int authentdeviceid;
        [DataMember] public short mobileappdooropentime;
    }

    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/csbeheresrv")]
    public class ActivityInfo {
        [DataMember] public int activityid;
        [DataMember] public string caption;
        [DataMember] public string svgicon;
    }

    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/csbeheresrv")]
    public class UsedActivity {
        [DataMember] public int activityid;
        [DataMember] public string caption;
        [DataMember] public string svgicon;
    }

    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/csbeheresrv")]
    public class PresenceItem {
        [DataMember] public int activityid;
        [DataMember] public System.DateTime? rawfrom;
        [DataMember] public System.DateTime? rawto;
        [DataMember] public System.DateTime? processedfrom;
        [DataMember] public System.DateTime? processedto;
        [DataMember] public int? vacationid;
        [DataMember] public int? holidayid;
        [DataMember] public string note;
        [DataMember] public int? areaid;
    }

    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/csbeheresrv")]
    public class ActivityList {
        [DataMember] public UsedActivity[] UsedActivities;
        [DataMember] public PresenceItem[] Presence;
    }

    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/csbeheresrv")]
    public class ActivitySum {
        [DataMember] public int activityid;
        [DataMember] public string caption;
        [DataMember] public string svgicon;
        [DataMember] public System.TimeSpan sum;
    }

    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/csbeheresrv")]
    public class ActivityIdAndCaption {
        [DataMember] public int activityid;
        [DataMember] public string caption;
    }

    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/csbeheresrv")]
    public class VacationInfo {
        [DataMember] public System.DateTime datefrom;
        [DataMember] public System.DateTime dateto;
        [DataMember] public decimal timefrom;
        [DataMember] public decimal timeto;
        [DataMember] public int activityid;
        [DataMember] public string note;
        [DataMember] public string daypart;
    }

    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/csbeheresrv")]
    public class PersonState {
        [DataMember] public string firstname;
        [DataMember] public string lastname;
        [DataMember] public int teamid;
        [DataMember] public string teamname;
        [DataMember] public string activitycaption;
        [DataMember] public string activitysvgicon;
        [DataMember] public System.DateTime? activitystart;
        [DataMember] public string area;
        [DataMember] public int? persongroupid;
        [DataMember] public string persongroupname;
    }

    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/csbeheresrv")]
    public class ControllerInfo {
        [DataMember] public byte[] ip;
        [DataMember] public int port;
        [DataMember] public uint lastmsg;
        [DataMember] public System.DateTime? lastmsgtime;
        [DataMember] public string name;
        [DataMember] public byte[] serialnr;
        [DataMember] public ArduinoSdState sdstate;
        [DataMember] public bool hasdata;
        [DataMember] public bool? isvis;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArduinoSdState", Namespace="http://schemas.datacontract.org/2004/07/csbeheresrv")]
    
    
    public enum ArduinoSdState : byte {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Failed = 4,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Initialized = 8,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidState = 12,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AnyState = 12,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArduinoUploadResult", Namespace="http://schemas.datacontract.org/2004/07/csbeheresrv.OfflineAuthorization")]
    
    
    public enum ArduinoUploadResult : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Uptodate = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Success = 2,

        AlreadyUploaded = Uptodate,
    }
}
