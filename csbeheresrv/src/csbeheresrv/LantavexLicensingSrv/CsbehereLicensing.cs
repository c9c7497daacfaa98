namespace csbeheresrv.LantavexLicensingSrv {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ClientInfoDTO", Namespace="http://schemas.datacontract.org/2004/07/LicensingSrv")]
    [System.SerializableAttribute()]
    internal class ClientInfoDTO : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string DatabaseNameField;
        
        private string HWIDField;
        
        private string InstanceNameField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        internal string DatabaseName {
            get {
                return this.DatabaseNameField;
            }
            set {
                if ((object.ReferenceEquals(this.DatabaseNameField, value) != true)) {
                    this.DatabaseNameField = value;
                    this.RaisePropertyChanged("DatabaseName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        internal string HWID {
            get {
                return this.HWIDField;
            }
            set {
                if ((object.ReferenceEquals(this.HWIDField, value) != true)) {
                    this.HWIDField = value;
                    this.RaisePropertyChanged("HWID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        internal string InstanceName {
            get {
                return this.InstanceNameField;
            }
            set {
                if ((object.ReferenceEquals(this.InstanceNameField, value) != true)) {
                    this.InstanceNameField = value;
                    this.RaisePropertyChanged("InstanceName");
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
    
    /// <summary>
    /// Třída objektové informace licenciích informací
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LicenceDTO", Namespace="http://schemas.datacontract.org/2004/07/LicensingSrv")]
    [System.SerializableAttribute()]
    internal class LicenceDTO : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] AddinsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerExternalIDField;
        
        private int CustomerIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerNoteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsNewField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] LicenceDataField;
        
        private int LicenceIDField;
        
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
        internal string[] Addins {
            get {
                return this.AddinsField;
            }
            set {
                if ((object.ReferenceEquals(this.AddinsField, value) != true)) {
                    this.AddinsField = value;
                    this.RaisePropertyChanged("Addins");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string CustomerExternalID {
            get {
                return this.CustomerExternalIDField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerExternalIDField, value) != true)) {
                    this.CustomerExternalIDField = value;
                    this.RaisePropertyChanged("CustomerExternalID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        internal int CustomerID {
            get {
                return this.CustomerIDField;
            }
            set {
                if ((this.CustomerIDField.Equals(value) != true)) {
                    this.CustomerIDField = value;
                    this.RaisePropertyChanged("CustomerID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string CustomerNote {
            get {
                return this.CustomerNoteField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerNoteField, value) != true)) {
                    this.CustomerNoteField = value;
                    this.RaisePropertyChanged("CustomerNote");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool IsNew {
            get {
                return this.IsNewField;
            }
            set {
                if ((this.IsNewField.Equals(value) != true)) {
                    this.IsNewField = value;
                    this.RaisePropertyChanged("IsNew");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal byte[] LicenceData {
            get {
                return this.LicenceDataField;
            }
            set {
                if ((object.ReferenceEquals(this.LicenceDataField, value) != true)) {
                    this.LicenceDataField = value;
                    this.RaisePropertyChanged("LicenceData");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        internal int LicenceID {
            get {
                return this.LicenceIDField;
            }
            set {
                if ((this.LicenceIDField.Equals(value) != true)) {
                    this.LicenceIDField = value;
                    this.RaisePropertyChanged("LicenceID");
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
namespace csbeheresrv.LantavexLicensingSrv {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetClientProperties", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    internal class GetClientPropertiesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public csbeheresrv.LantavexLicensingSrv.ClientInfoDTO clientInfo;
        
        public GetClientPropertiesRequest() {
        }
        
        public GetClientPropertiesRequest(csbeheresrv.LantavexLicensingSrv.ClientInfoDTO clientInfo) {
            this.clientInfo = clientInfo;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetClientPropertiesResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    internal class GetClientPropertiesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string externalID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string clientNote;
        
        public GetClientPropertiesResponse() {
        }
        
        public GetClientPropertiesResponse(string externalID, string clientNote) {
            this.externalID = externalID;
            this.clientNote = clientNote;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    internal class LicensingClient : System.ServiceModel.ClientBase<csbeheresrv.LantavexLicensingSrv.ILicensing>, csbeheresrv.LantavexLicensingSrv.ILicensing {
        
        public LicensingClient() {
        }
        
        public LicensingClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LicensingClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LicensingClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LicensingClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Načtení licenčních informací klienta
        /// </summary>
        public csbeheresrv.LantavexLicensingSrv.LicenceDTO License(csbeheresrv.LantavexLicensingSrv.ClientInfoDTO clientInfo) {
            return base.Channel.License(clientInfo);
        }
        
        public System.Threading.Tasks.Task<csbeheresrv.LantavexLicensingSrv.LicenceDTO> LicenseAsync(csbeheresrv.LantavexLicensingSrv.ClientInfoDTO clientInfo) {
            return base.Channel.LicenseAsync(clientInfo);
        }
        
        /// <summary>
        /// Přidělení licence klientu z šablon
        /// </summary>
        public csbeheresrv.LantavexLicensingSrv.LicenceDTO CreateLicenceFor(int templateID, csbeheresrv.LantavexLicensingSrv.ClientInfoDTO clientInfo) {
            return base.Channel.CreateLicenceFor(templateID, clientInfo);
        }
        
        public System.Threading.Tasks.Task<csbeheresrv.LantavexLicensingSrv.LicenceDTO> CreateLicenceForAsync(int templateID, csbeheresrv.LantavexLicensingSrv.ClientInfoDTO clientInfo) {
            return base.Channel.CreateLicenceForAsync(templateID, clientInfo);
        }
        
        /// <summary>
        /// Update EXTERNALID and CUSTOMERNOTE fields for CLIENT.
        /// </summary>
        public void UpdateClientProperties(csbeheresrv.LantavexLicensingSrv.ClientInfoDTO clientInfo, string externalID, string clientNote) {
            base.Channel.UpdateClientProperties(clientInfo, externalID, clientNote);
        }
        
        public System.Threading.Tasks.Task UpdateClientPropertiesAsync(csbeheresrv.LantavexLicensingSrv.ClientInfoDTO clientInfo, string externalID, string clientNote) {
            return base.Channel.UpdateClientPropertiesAsync(clientInfo, externalID, clientNote);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        csbeheresrv.LantavexLicensingSrv.GetClientPropertiesResponse csbeheresrv.LantavexLicensingSrv.ILicensing.GetClientProperties(csbeheresrv.LantavexLicensingSrv.GetClientPropertiesRequest request) {
            return base.Channel.GetClientProperties(request);
        }
        
        public string GetClientProperties(csbeheresrv.LantavexLicensingSrv.ClientInfoDTO clientInfo, out string clientNote) {
            csbeheresrv.LantavexLicensingSrv.GetClientPropertiesRequest inValue = new csbeheresrv.LantavexLicensingSrv.GetClientPropertiesRequest();
            inValue.clientInfo = clientInfo;
            csbeheresrv.LantavexLicensingSrv.GetClientPropertiesResponse retVal = ((csbeheresrv.LantavexLicensingSrv.ILicensing)(this)).GetClientProperties(inValue);
            clientNote = retVal.clientNote;
            return retVal.externalID;
        }
        
        public System.Threading.Tasks.Task<csbeheresrv.LantavexLicensingSrv.GetClientPropertiesResponse> GetClientPropertiesAsync(csbeheresrv.LantavexLicensingSrv.GetClientPropertiesRequest request) {
            return base.Channel.GetClientPropertiesAsync(request);
        }
        
        /// <summary>
        /// Notify server about using version of Csbehere program
        /// </summary>
        public void NotifyProgramVersion(csbeheresrv.LantavexLicensingSrv.ClientInfoDTO clientInfo, string version) {
            base.Channel.NotifyProgramVersion(clientInfo, version);
        }
        
        public System.Threading.Tasks.Task NotifyProgramVersionAsync(csbeheresrv.LantavexLicensingSrv.ClientInfoDTO clientInfo, string version) {
            return base.Channel.NotifyProgramVersionAsync(clientInfo, version);
        }
    }
}
