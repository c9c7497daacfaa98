#pragma warning disable 1591

namespace CalteTo.CSBeHereAccessReference {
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
    }
}

#pragma warning restore 1591
