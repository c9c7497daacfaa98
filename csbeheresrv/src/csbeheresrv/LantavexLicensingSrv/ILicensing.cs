using System;
using System.ServiceModel;
using System.Threading.Tasks;

namespace csbeheresrv.LantavexLicensingSrv
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="LantavexLicensingSrv.ILicensing")]
    internal interface ILicensing
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensing/License", ReplyAction="http://tempuri.org/ILicensing/LicenseResponse")]
        LicenceDTO License(ClientInfoDTO clientInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensing/License", ReplyAction="http://tempuri.org/ILicensing/LicenseResponse")]
        System.Threading.Tasks.Task<LicenceDTO> LicenseAsync(ClientInfoDTO clientInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensing/CreateLicenceFor", ReplyAction="http://tempuri.org/ILicensing/CreateLicenceForResponse")]
        LicenceDTO CreateLicenceFor(int templateID, ClientInfoDTO clientInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensing/CreateLicenceFor", ReplyAction="http://tempuri.org/ILicensing/CreateLicenceForResponse")]
        System.Threading.Tasks.Task<LicenceDTO> CreateLicenceForAsync(int templateID, ClientInfoDTO clientInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensing/UpdateClientProperties", ReplyAction="http://tempuri.org/ILicensing/UpdateClientPropertiesResponse")]
        void UpdateClientProperties(ClientInfoDTO clientInfo, string externalID, string clientNote);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensing/UpdateClientProperties", ReplyAction="http://tempuri.org/ILicensing/UpdateClientPropertiesResponse")]
        System.Threading.Tasks.Task UpdateClientPropertiesAsync(ClientInfoDTO clientInfo, string externalID, string clientNote);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensing/GetClientProperties", ReplyAction="http://tempuri.org/ILicensing/GetClientPropertiesResponse")]
        GetClientPropertiesResponse GetClientProperties(GetClientPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensing/GetClientProperties", ReplyAction="http://tempuri.org/ILicensing/GetClientPropertiesResponse")]
        System.Threading.Tasks.Task<GetClientPropertiesResponse> GetClientPropertiesAsync(GetClientPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensing/NotifyProgramVersion", ReplyAction="http://tempuri.org/ILicensing/NotifyProgramVersionResponse")]
        void NotifyProgramVersion(ClientInfoDTO clientInfo, string version);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensing/NotifyProgramVersion", ReplyAction="http://tempuri.org/ILicensing/NotifyProgramVersionResponse")]
        System.Threading.Tasks.Task NotifyProgramVersionAsync(ClientInfoDTO clientInfo, string version);
    }
}
