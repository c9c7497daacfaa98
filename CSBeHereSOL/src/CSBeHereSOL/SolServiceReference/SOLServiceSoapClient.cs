#pragma warning disable 1591

namespace CSBeHereSOL.SolServiceReference {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SOLServiceSoapClient : System.ServiceModel.ClientBase<SOLServiceSoap>, SOLServiceSoap {
        
        public SOLServiceSoapClient() {
        }
        
        public SOLServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SOLServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SOLServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SOLServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TestResponse SOLServiceSoap.Test(TestRequest request) {
            return base.Channel.Test(request);
        }
        
        public string Test() {
            TestRequest inValue = new TestRequest();
            inValue.Body = new TestRequestBody();
            TestResponse retVal = ((SOLServiceSoap)(this)).Test(inValue);
            return retVal.Body.TestResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<TestResponse> SOLServiceSoap.TestAsync(TestRequest request) {
            return base.Channel.TestAsync(request);
        }
        
        public System.Threading.Tasks.Task<TestResponse> TestAsync() {
            TestRequest inValue = new TestRequest();
            inValue.Body = new TestRequestBody();
            return ((SOLServiceSoap)(this)).TestAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ExportSeznamOsobResponse SOLServiceSoap.ExportSeznamOsob(ExportSeznamOsobRequest request) {
            return base.Channel.ExportSeznamOsob(request);
        }
        
        public string ExportSeznamOsob(string orgLogin, string orgHeslo) {
            ExportSeznamOsobRequest inValue = new ExportSeznamOsobRequest();
            inValue.Body = new ExportSeznamOsobRequestBody();
            inValue.Body.orgLogin = orgLogin;
            inValue.Body.orgHeslo = orgHeslo;
            ExportSeznamOsobResponse retVal = ((SOLServiceSoap)(this)).ExportSeznamOsob(inValue);
            return retVal.Body.ExportSeznamOsobResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ExportSeznamOsobResponse> SOLServiceSoap.ExportSeznamOsobAsync(ExportSeznamOsobRequest request) {
            return base.Channel.ExportSeznamOsobAsync(request);
        }
        
        public System.Threading.Tasks.Task<ExportSeznamOsobResponse> ExportSeznamOsobAsync(string orgLogin, string orgHeslo) {
            ExportSeznamOsobRequest inValue = new ExportSeznamOsobRequest();
            inValue.Body = new ExportSeznamOsobRequestBody();
            inValue.Body.orgLogin = orgLogin;
            inValue.Body.orgHeslo = orgHeslo;
            return ((SOLServiceSoap)(this)).ExportSeznamOsobAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ExportSeznamOsobVcetneOdeslychStudentuResponse SOLServiceSoap.ExportSeznamOsobVcetneOdeslychStudentu(ExportSeznamOsobVcetneOdeslychStudentuRequest request) {
            return base.Channel.ExportSeznamOsobVcetneOdeslychStudentu(request);
        }
        
        public string ExportSeznamOsobVcetneOdeslychStudentu(string orgLogin, string orgHeslo) {
            ExportSeznamOsobVcetneOdeslychStudentuRequest inValue = new ExportSeznamOsobVcetneOdeslychStudentuRequest();
            inValue.Body = new ExportSeznamOsobVcetneOdeslychStudentuRequestBody();
            inValue.Body.orgLogin = orgLogin;
            inValue.Body.orgHeslo = orgHeslo;
            ExportSeznamOsobVcetneOdeslychStudentuResponse retVal = ((SOLServiceSoap)(this)).ExportSeznamOsobVcetneOdeslychStudentu(inValue);
            return retVal.Body.ExportSeznamOsobVcetneOdeslychStudentuResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ExportSeznamOsobVcetneOdeslychStudentuResponse> SOLServiceSoap.ExportSeznamOsobVcetneOdeslychStudentuAsync(ExportSeznamOsobVcetneOdeslychStudentuRequest request) {
            return base.Channel.ExportSeznamOsobVcetneOdeslychStudentuAsync(request);
        }
        
        public System.Threading.Tasks.Task<ExportSeznamOsobVcetneOdeslychStudentuResponse> ExportSeznamOsobVcetneOdeslychStudentuAsync(string orgLogin, string orgHeslo) {
            ExportSeznamOsobVcetneOdeslychStudentuRequest inValue = new ExportSeznamOsobVcetneOdeslychStudentuRequest();
            inValue.Body = new ExportSeznamOsobVcetneOdeslychStudentuRequestBody();
            inValue.Body.orgLogin = orgLogin;
            inValue.Body.orgHeslo = orgHeslo;
            return ((SOLServiceSoap)(this)).ExportSeznamOsobVcetneOdeslychStudentuAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ExportSeznamOsobVcetneOdeslychStudentuXsdResponse SOLServiceSoap.ExportSeznamOsobVcetneOdeslychStudentuXsd(ExportSeznamOsobVcetneOdeslychStudentuXsdRequest request) {
            return base.Channel.ExportSeznamOsobVcetneOdeslychStudentuXsd(request);
        }
        
        public string ExportSeznamOsobVcetneOdeslychStudentuXsd(string orgLogin, string orgHeslo) {
            ExportSeznamOsobVcetneOdeslychStudentuXsdRequest inValue = new ExportSeznamOsobVcetneOdeslychStudentuXsdRequest();
            inValue.Body = new ExportSeznamOsobVcetneOdeslychStudentuXsdRequestBody();
            inValue.Body.orgLogin = orgLogin;
            inValue.Body.orgHeslo = orgHeslo;
            ExportSeznamOsobVcetneOdeslychStudentuXsdResponse retVal = ((SOLServiceSoap)(this)).ExportSeznamOsobVcetneOdeslychStudentuXsd(inValue);
            return retVal.Body.ExportSeznamOsobVcetneOdeslychStudentuXsdResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ExportSeznamOsobVcetneOdeslychStudentuXsdResponse> SOLServiceSoap.ExportSeznamOsobVcetneOdeslychStudentuXsdAsync(ExportSeznamOsobVcetneOdeslychStudentuXsdRequest request) {
            return base.Channel.ExportSeznamOsobVcetneOdeslychStudentuXsdAsync(request);
        }
        
        public System.Threading.Tasks.Task<ExportSeznamOsobVcetneOdeslychStudentuXsdResponse> ExportSeznamOsobVcetneOdeslychStudentuXsdAsync(string orgLogin, string orgHeslo) {
            ExportSeznamOsobVcetneOdeslychStudentuXsdRequest inValue = new ExportSeznamOsobVcetneOdeslychStudentuXsdRequest();
            inValue.Body = new ExportSeznamOsobVcetneOdeslychStudentuXsdRequestBody();
            inValue.Body.orgLogin = orgLogin;
            inValue.Body.orgHeslo = orgHeslo;
            return ((SOLServiceSoap)(this)).ExportSeznamOsobVcetneOdeslychStudentuXsdAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ExportSeznamOsobXsdResponse SOLServiceSoap.ExportSeznamOsobXsd(ExportSeznamOsobXsdRequest request) {
            return base.Channel.ExportSeznamOsobXsd(request);
        }
        
        public string ExportSeznamOsobXsd(string orgLogin, string orgHeslo) {
            ExportSeznamOsobXsdRequest inValue = new ExportSeznamOsobXsdRequest();
            inValue.Body = new ExportSeznamOsobXsdRequestBody();
            inValue.Body.orgLogin = orgLogin;
            inValue.Body.orgHeslo = orgHeslo;
            ExportSeznamOsobXsdResponse retVal = ((SOLServiceSoap)(this)).ExportSeznamOsobXsd(inValue);
            return retVal.Body.ExportSeznamOsobXsdResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ExportSeznamOsobXsdResponse> SOLServiceSoap.ExportSeznamOsobXsdAsync(ExportSeznamOsobXsdRequest request) {
            return base.Channel.ExportSeznamOsobXsdAsync(request);
        }
        
        public System.Threading.Tasks.Task<ExportSeznamOsobXsdResponse> ExportSeznamOsobXsdAsync(string orgLogin, string orgHeslo) {
            ExportSeznamOsobXsdRequest inValue = new ExportSeznamOsobXsdRequest();
            inValue.Body = new ExportSeznamOsobXsdRequestBody();
            inValue.Body.orgLogin = orgLogin;
            inValue.Body.orgHeslo = orgHeslo;
            return ((SOLServiceSoap)(this)).ExportSeznamOsobXsdAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ImportSeznamOsobResponse SOLServiceSoap.ImportSeznamOsob(ImportSeznamOsobRequest request) {
            return base.Channel.ImportSeznamOsob(request);
        }
        
        public string ImportSeznamOsob(string xmlSeznamOsob, string orgLogin, string orgHeslo) {
            ImportSeznamOsobRequest inValue = new ImportSeznamOsobRequest();
            inValue.Body = new ImportSeznamOsobRequestBody();
            inValue.Body.xmlSeznamOsob = xmlSeznamOsob;
            inValue.Body.orgLogin = orgLogin;
            inValue.Body.orgHeslo = orgHeslo;
            ImportSeznamOsobResponse retVal = ((SOLServiceSoap)(this)).ImportSeznamOsob(inValue);
            return retVal.Body.ImportSeznamOsobResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ImportSeznamOsobResponse> SOLServiceSoap.ImportSeznamOsobAsync(ImportSeznamOsobRequest request) {
            return base.Channel.ImportSeznamOsobAsync(request);
        }
        
        public System.Threading.Tasks.Task<ImportSeznamOsobResponse> ImportSeznamOsobAsync(string xmlSeznamOsob, string orgLogin, string orgHeslo) {
            ImportSeznamOsobRequest inValue = new ImportSeznamOsobRequest();
            inValue.Body = new ImportSeznamOsobRequestBody();
            inValue.Body.xmlSeznamOsob = xmlSeznamOsob;
            inValue.Body.orgLogin = orgLogin;
            inValue.Body.orgHeslo = orgHeslo;
            return ((SOLServiceSoap)(this)).ImportSeznamOsobAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ImportSeznamOsobXsdResponse SOLServiceSoap.ImportSeznamOsobXsd(ImportSeznamOsobXsdRequest request) {
            return base.Channel.ImportSeznamOsobXsd(request);
        }
        
        public string ImportSeznamOsobXsd(string xmlSeznamOsob, string orgLogin, string orgHeslo) {
            ImportSeznamOsobXsdRequest inValue = new ImportSeznamOsobXsdRequest();
            inValue.Body = new ImportSeznamOsobXsdRequestBody();
            inValue.Body.xmlSeznamOsob = xmlSeznamOsob;
            inValue.Body.orgLogin = orgLogin;
            inValue.Body.orgHeslo = orgHeslo;
            ImportSeznamOsobXsdResponse retVal = ((SOLServiceSoap)(this)).ImportSeznamOsobXsd(inValue);
            return retVal.Body.ImportSeznamOsobXsdResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ImportSeznamOsobXsdResponse> SOLServiceSoap.ImportSeznamOsobXsdAsync(ImportSeznamOsobXsdRequest request) {
            return base.Channel.ImportSeznamOsobXsdAsync(request);
        }
        
        public System.Threading.Tasks.Task<ImportSeznamOsobXsdResponse> ImportSeznamOsobXsdAsync(string xmlSeznamOsob, string orgLogin, string orgHeslo) {
            ImportSeznamOsobXsdRequest inValue = new ImportSeznamOsobXsdRequest();
            inValue.Body = new ImportSeznamOsobXsdRequestBody();
            inValue.Body.xmlSeznamOsob = xmlSeznamOsob;
            inValue.Body.orgLogin = orgLogin;
            inValue.Body.orgHeslo = orgHeslo;
            return ((SOLServiceSoap)(this)).ImportSeznamOsobXsdAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ImportSeznamOsobXsdVstupResponse SOLServiceSoap.ImportSeznamOsobXsdVstup(ImportSeznamOsobXsdVstupRequest request) {
            return base.Channel.ImportSeznamOsobXsdVstup(request);
        }
        
        public string ImportSeznamOsobXsdVstup() {
            ImportSeznamOsobXsdVstupRequest inValue = new ImportSeznamOsobXsdVstupRequest();
            inValue.Body = new ImportSeznamOsobXsdVstupRequestBody();
            ImportSeznamOsobXsdVstupResponse retVal = ((SOLServiceSoap)(this)).ImportSeznamOsobXsdVstup(inValue);
            return retVal.Body.ImportSeznamOsobXsdVstupResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ImportSeznamOsobXsdVstupResponse> SOLServiceSoap.ImportSeznamOsobXsdVstupAsync(ImportSeznamOsobXsdVstupRequest request) {
            return base.Channel.ImportSeznamOsobXsdVstupAsync(request);
        }
        
        public System.Threading.Tasks.Task<ImportSeznamOsobXsdVstupResponse> ImportSeznamOsobXsdVstupAsync() {
            ImportSeznamOsobXsdVstupRequest inValue = new ImportSeznamOsobXsdVstupRequest();
            inValue.Body = new ImportSeznamOsobXsdVstupRequestBody();
            return ((SOLServiceSoap)(this)).ImportSeznamOsobXsdVstupAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ImportPrichodyOdchodyResponse SOLServiceSoap.ImportPrichodyOdchody(ImportPrichodyOdchodyRequest request) {
            return base.Channel.ImportPrichodyOdchody(request);
        }
        
        public string ImportPrichodyOdchody(string xmlPrichodyOdchody, string orgLogin, string orgHeslo) {
            ImportPrichodyOdchodyRequest inValue = new ImportPrichodyOdchodyRequest();
            inValue.Body = new ImportPrichodyOdchodyRequestBody();
            inValue.Body.xmlPrichodyOdchody = xmlPrichodyOdchody;
            inValue.Body.orgLogin = orgLogin;
            inValue.Body.orgHeslo = orgHeslo;
            ImportPrichodyOdchodyResponse retVal = ((SOLServiceSoap)(this)).ImportPrichodyOdchody(inValue);
            return retVal.Body.ImportPrichodyOdchodyResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ImportPrichodyOdchodyResponse> SOLServiceSoap.ImportPrichodyOdchodyAsync(ImportPrichodyOdchodyRequest request) {
            return base.Channel.ImportPrichodyOdchodyAsync(request);
        }
        
        public System.Threading.Tasks.Task<ImportPrichodyOdchodyResponse> ImportPrichodyOdchodyAsync(string xmlPrichodyOdchody, string orgLogin, string orgHeslo) {
            ImportPrichodyOdchodyRequest inValue = new ImportPrichodyOdchodyRequest();
            inValue.Body = new ImportPrichodyOdchodyRequestBody();
            inValue.Body.xmlPrichodyOdchody = xmlPrichodyOdchody;
            inValue.Body.orgLogin = orgLogin;
            inValue.Body.orgHeslo = orgHeslo;
            return ((SOLServiceSoap)(this)).ImportPrichodyOdchodyAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ImportPrichodyOdchodyXsdResponse SOLServiceSoap.ImportPrichodyOdchodyXsd(ImportPrichodyOdchodyXsdRequest request) {
            return base.Channel.ImportPrichodyOdchodyXsd(request);
        }
        
        public string ImportPrichodyOdchodyXsd(string xmlPrichodyOdchody, string orgLogin, string orgHeslo) {
            ImportPrichodyOdchodyXsdRequest inValue = new ImportPrichodyOdchodyXsdRequest();
            inValue.Body = new ImportPrichodyOdchodyXsdRequestBody();
            inValue.Body.xmlPrichodyOdchody = xmlPrichodyOdchody;
            inValue.Body.orgLogin = orgLogin;
            inValue.Body.orgHeslo = orgHeslo;
            ImportPrichodyOdchodyXsdResponse retVal = ((SOLServiceSoap)(this)).ImportPrichodyOdchodyXsd(inValue);
            return retVal.Body.ImportPrichodyOdchodyXsdResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ImportPrichodyOdchodyXsdResponse> SOLServiceSoap.ImportPrichodyOdchodyXsdAsync(ImportPrichodyOdchodyXsdRequest request) {
            return base.Channel.ImportPrichodyOdchodyXsdAsync(request);
        }
        
        public System.Threading.Tasks.Task<ImportPrichodyOdchodyXsdResponse> ImportPrichodyOdchodyXsdAsync(string xmlPrichodyOdchody, string orgLogin, string orgHeslo) {
            ImportPrichodyOdchodyXsdRequest inValue = new ImportPrichodyOdchodyXsdRequest();
            inValue.Body = new ImportPrichodyOdchodyXsdRequestBody();
            inValue.Body.xmlPrichodyOdchody = xmlPrichodyOdchody;
            inValue.Body.orgLogin = orgLogin;
            inValue.Body.orgHeslo = orgHeslo;
            return ((SOLServiceSoap)(this)).ImportPrichodyOdchodyXsdAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ImportPrichodyOdchodyXsdVstupResponse SOLServiceSoap.ImportPrichodyOdchodyXsdVstup(ImportPrichodyOdchodyXsdVstupRequest request) {
            return base.Channel.ImportPrichodyOdchodyXsdVstup(request);
        }
        
        public string ImportPrichodyOdchodyXsdVstup() {
            ImportPrichodyOdchodyXsdVstupRequest inValue = new ImportPrichodyOdchodyXsdVstupRequest();
            inValue.Body = new ImportPrichodyOdchodyXsdVstupRequestBody();
            ImportPrichodyOdchodyXsdVstupResponse retVal = ((SOLServiceSoap)(this)).ImportPrichodyOdchodyXsdVstup(inValue);
            return retVal.Body.ImportPrichodyOdchodyXsdVstupResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ImportPrichodyOdchodyXsdVstupResponse> SOLServiceSoap.ImportPrichodyOdchodyXsdVstupAsync(ImportPrichodyOdchodyXsdVstupRequest request) {
            return base.Channel.ImportPrichodyOdchodyXsdVstupAsync(request);
        }
        
        public System.Threading.Tasks.Task<ImportPrichodyOdchodyXsdVstupResponse> ImportPrichodyOdchodyXsdVstupAsync() {
            ImportPrichodyOdchodyXsdVstupRequest inValue = new ImportPrichodyOdchodyXsdVstupRequest();
            inValue.Body = new ImportPrichodyOdchodyXsdVstupRequestBody();
            return ((SOLServiceSoap)(this)).ImportPrichodyOdchodyXsdVstupAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetKalendarUciteleResponse SOLServiceSoap.GetKalendarUcitele(GetKalendarUciteleRequest request) {
            return base.Channel.GetKalendarUcitele(request);
        }
        
        public string GetKalendarUcitele(string sUzivJmeno, string sHeslo, System.DateTime dtOd, System.DateTime dtDo) {
            GetKalendarUciteleRequest inValue = new GetKalendarUciteleRequest();
            inValue.Body = new GetKalendarUciteleRequestBody();
            inValue.Body.sUzivJmeno = sUzivJmeno;
            inValue.Body.sHeslo = sHeslo;
            inValue.Body.dtOd = dtOd;
            inValue.Body.dtDo = dtDo;
            GetKalendarUciteleResponse retVal = ((SOLServiceSoap)(this)).GetKalendarUcitele(inValue);
            return retVal.Body.GetKalendarUciteleResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetKalendarUciteleResponse> SOLServiceSoap.GetKalendarUciteleAsync(GetKalendarUciteleRequest request) {
            return base.Channel.GetKalendarUciteleAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetKalendarUciteleResponse> GetKalendarUciteleAsync(string sUzivJmeno, string sHeslo, System.DateTime dtOd, System.DateTime dtDo) {
            GetKalendarUciteleRequest inValue = new GetKalendarUciteleRequest();
            inValue.Body = new GetKalendarUciteleRequestBody();
            inValue.Body.sUzivJmeno = sUzivJmeno;
            inValue.Body.sHeslo = sHeslo;
            inValue.Body.dtOd = dtOd;
            inValue.Body.dtDo = dtDo;
            return ((SOLServiceSoap)(this)).GetKalendarUciteleAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AuthenticateUserResponse SOLServiceSoap.AuthenticateUser(AuthenticateUserRequest request) {
            return base.Channel.AuthenticateUser(request);
        }
        
        public bool AuthenticateUser(string sUzivJmeno, string sHeslo) {
            AuthenticateUserRequest inValue = new AuthenticateUserRequest();
            inValue.Body = new AuthenticateUserRequestBody();
            inValue.Body.sUzivJmeno = sUzivJmeno;
            inValue.Body.sHeslo = sHeslo;
            AuthenticateUserResponse retVal = ((SOLServiceSoap)(this)).AuthenticateUser(inValue);
            return retVal.Body.AuthenticateUserResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AuthenticateUserResponse> SOLServiceSoap.AuthenticateUserAsync(AuthenticateUserRequest request) {
            return base.Channel.AuthenticateUserAsync(request);
        }
        
        public System.Threading.Tasks.Task<AuthenticateUserResponse> AuthenticateUserAsync(string sUzivJmeno, string sHeslo) {
            AuthenticateUserRequest inValue = new AuthenticateUserRequest();
            inValue.Body = new AuthenticateUserRequestBody();
            inValue.Body.sUzivJmeno = sUzivJmeno;
            inValue.Body.sHeslo = sHeslo;
            return ((SOLServiceSoap)(this)).AuthenticateUserAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetUserInfoResponse SOLServiceSoap.GetUserInfo(GetUserInfoRequest request) {
            return base.Channel.GetUserInfo(request);
        }
        
        public string GetUserInfo(string sUzivJmeno) {
            GetUserInfoRequest inValue = new GetUserInfoRequest();
            inValue.Body = new GetUserInfoRequestBody();
            inValue.Body.sUzivJmeno = sUzivJmeno;
            GetUserInfoResponse retVal = ((SOLServiceSoap)(this)).GetUserInfo(inValue);
            return retVal.Body.GetUserInfoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetUserInfoResponse> SOLServiceSoap.GetUserInfoAsync(GetUserInfoRequest request) {
            return base.Channel.GetUserInfoAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetUserInfoResponse> GetUserInfoAsync(string sUzivJmeno) {
            GetUserInfoRequest inValue = new GetUserInfoRequest();
            inValue.Body = new GetUserInfoRequestBody();
            inValue.Body.sUzivJmeno = sUzivJmeno;
            return ((SOLServiceSoap)(this)).GetUserInfoAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetStupniceHodnoceniResponse SOLServiceSoap.GetStupniceHodnoceni(GetStupniceHodnoceniRequest request) {
            return base.Channel.GetStupniceHodnoceni(request);
        }
        
        public string GetStupniceHodnoceni(string sUzivJmeno) {
            GetStupniceHodnoceniRequest inValue = new GetStupniceHodnoceniRequest();
            inValue.Body = new GetStupniceHodnoceniRequestBody();
            inValue.Body.sUzivJmeno = sUzivJmeno;
            GetStupniceHodnoceniResponse retVal = ((SOLServiceSoap)(this)).GetStupniceHodnoceni(inValue);
            return retVal.Body.GetStupniceHodnoceniResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetStupniceHodnoceniResponse> SOLServiceSoap.GetStupniceHodnoceniAsync(GetStupniceHodnoceniRequest request) {
            return base.Channel.GetStupniceHodnoceniAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetStupniceHodnoceniResponse> GetStupniceHodnoceniAsync(string sUzivJmeno) {
            GetStupniceHodnoceniRequest inValue = new GetStupniceHodnoceniRequest();
            inValue.Body = new GetStupniceHodnoceniRequestBody();
            inValue.Body.sUzivJmeno = sUzivJmeno;
            return ((SOLServiceSoap)(this)).GetStupniceHodnoceniAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetObdobiDneResponse SOLServiceSoap.GetObdobiDne(GetObdobiDneRequest request) {
            return base.Channel.GetObdobiDne(request);
        }
        
        public string GetObdobiDne(string sUzivJmeno) {
            GetObdobiDneRequest inValue = new GetObdobiDneRequest();
            inValue.Body = new GetObdobiDneRequestBody();
            inValue.Body.sUzivJmeno = sUzivJmeno;
            GetObdobiDneResponse retVal = ((SOLServiceSoap)(this)).GetObdobiDne(inValue);
            return retVal.Body.GetObdobiDneResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetObdobiDneResponse> SOLServiceSoap.GetObdobiDneAsync(GetObdobiDneRequest request) {
            return base.Channel.GetObdobiDneAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetObdobiDneResponse> GetObdobiDneAsync(string sUzivJmeno) {
            GetObdobiDneRequest inValue = new GetObdobiDneRequest();
            inValue.Body = new GetObdobiDneRequestBody();
            inValue.Body.sUzivJmeno = sUzivJmeno;
            return ((SOLServiceSoap)(this)).GetObdobiDneAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetZapisyTridniceResponse SOLServiceSoap.GetZapisyTridnice(GetZapisyTridniceRequest request) {
            return base.Channel.GetZapisyTridnice(request);
        }
        
        public string GetZapisyTridnice(string sUzivJmeno, string sHeslo, System.DateTime dtOd, System.DateTime dtDo) {
            GetZapisyTridniceRequest inValue = new GetZapisyTridniceRequest();
            inValue.Body = new GetZapisyTridniceRequestBody();
            inValue.Body.sUzivJmeno = sUzivJmeno;
            inValue.Body.sHeslo = sHeslo;
            inValue.Body.dtOd = dtOd;
            inValue.Body.dtDo = dtDo;
            GetZapisyTridniceResponse retVal = ((SOLServiceSoap)(this)).GetZapisyTridnice(inValue);
            return retVal.Body.GetZapisyTridniceResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetZapisyTridniceResponse> SOLServiceSoap.GetZapisyTridniceAsync(GetZapisyTridniceRequest request) {
            return base.Channel.GetZapisyTridniceAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetZapisyTridniceResponse> GetZapisyTridniceAsync(string sUzivJmeno, string sHeslo, System.DateTime dtOd, System.DateTime dtDo) {
            GetZapisyTridniceRequest inValue = new GetZapisyTridniceRequest();
            inValue.Body = new GetZapisyTridniceRequestBody();
            inValue.Body.sUzivJmeno = sUzivJmeno;
            inValue.Body.sHeslo = sHeslo;
            inValue.Body.dtOd = dtOd;
            inValue.Body.dtDo = dtDo;
            return ((SOLServiceSoap)(this)).GetZapisyTridniceAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SaveZapisyTridniceResponse SOLServiceSoap.SaveZapisyTridnice(SaveZapisyTridniceRequest request) {
            return base.Channel.SaveZapisyTridnice(request);
        }
        
        public string SaveZapisyTridnice(string sUzivJmeno, string sHeslo, string sXmlSeznamZapisuTridnice) {
            SaveZapisyTridniceRequest inValue = new SaveZapisyTridniceRequest();
            inValue.Body = new SaveZapisyTridniceRequestBody();
            inValue.Body.sUzivJmeno = sUzivJmeno;
            inValue.Body.sHeslo = sHeslo;
            inValue.Body.sXmlSeznamZapisuTridnice = sXmlSeznamZapisuTridnice;
            SaveZapisyTridniceResponse retVal = ((SOLServiceSoap)(this)).SaveZapisyTridnice(inValue);
            return retVal.Body.SaveZapisyTridniceResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SaveZapisyTridniceResponse> SOLServiceSoap.SaveZapisyTridniceAsync(SaveZapisyTridniceRequest request) {
            return base.Channel.SaveZapisyTridniceAsync(request);
        }
        
        public System.Threading.Tasks.Task<SaveZapisyTridniceResponse> SaveZapisyTridniceAsync(string sUzivJmeno, string sHeslo, string sXmlSeznamZapisuTridnice) {
            SaveZapisyTridniceRequest inValue = new SaveZapisyTridniceRequest();
            inValue.Body = new SaveZapisyTridniceRequestBody();
            inValue.Body.sUzivJmeno = sUzivJmeno;
            inValue.Body.sHeslo = sHeslo;
            inValue.Body.sXmlSeznamZapisuTridnice = sXmlSeznamZapisuTridnice;
            return ((SOLServiceSoap)(this)).SaveZapisyTridniceAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetOsobyVeTrideResponse SOLServiceSoap.GetOsobyVeTride(GetOsobyVeTrideRequest request) {
            return base.Channel.GetOsobyVeTride(request);
        }
        
        public string GetOsobyVeTride(string sUzivJmeno, string sHeslo) {
            GetOsobyVeTrideRequest inValue = new GetOsobyVeTrideRequest();
            inValue.Body = new GetOsobyVeTrideRequestBody();
            inValue.Body.sUzivJmeno = sUzivJmeno;
            inValue.Body.sHeslo = sHeslo;
            GetOsobyVeTrideResponse retVal = ((SOLServiceSoap)(this)).GetOsobyVeTride(inValue);
            return retVal.Body.GetOsobyVeTrideResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetOsobyVeTrideResponse> SOLServiceSoap.GetOsobyVeTrideAsync(GetOsobyVeTrideRequest request) {
            return base.Channel.GetOsobyVeTrideAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetOsobyVeTrideResponse> GetOsobyVeTrideAsync(string sUzivJmeno, string sHeslo) {
            GetOsobyVeTrideRequest inValue = new GetOsobyVeTrideRequest();
            inValue.Body = new GetOsobyVeTrideRequestBody();
            inValue.Body.sUzivJmeno = sUzivJmeno;
            inValue.Body.sHeslo = sHeslo;
            return ((SOLServiceSoap)(this)).GetOsobyVeTrideAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDochazkaResponse SOLServiceSoap.GetDochazka(GetDochazkaRequest request) {
            return base.Channel.GetDochazka(request);
        }
        
        public string GetDochazka(string sUzivJmeno, string sHeslo, System.DateTime dtOd, System.DateTime dtDo) {
            GetDochazkaRequest inValue = new GetDochazkaRequest();
            inValue.Body = new GetDochazkaRequestBody();
            inValue.Body.sUzivJmeno = sUzivJmeno;
            inValue.Body.sHeslo = sHeslo;
            inValue.Body.dtOd = dtOd;
            inValue.Body.dtDo = dtDo;
            GetDochazkaResponse retVal = ((SOLServiceSoap)(this)).GetDochazka(inValue);
            return retVal.Body.GetDochazkaResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetDochazkaResponse> SOLServiceSoap.GetDochazkaAsync(GetDochazkaRequest request) {
            return base.Channel.GetDochazkaAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetDochazkaResponse> GetDochazkaAsync(string sUzivJmeno, string sHeslo, System.DateTime dtOd, System.DateTime dtDo) {
            GetDochazkaRequest inValue = new GetDochazkaRequest();
            inValue.Body = new GetDochazkaRequestBody();
            inValue.Body.sUzivJmeno = sUzivJmeno;
            inValue.Body.sHeslo = sHeslo;
            inValue.Body.dtOd = dtOd;
            inValue.Body.dtDo = dtDo;
            return ((SOLServiceSoap)(this)).GetDochazkaAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SaveDochazkaResponse SOLServiceSoap.SaveDochazka(SaveDochazkaRequest request) {
            return base.Channel.SaveDochazka(request);
        }
        
        public string SaveDochazka(string sUzivJmeno, string sHeslo, string sXmlSeznamDochazky) {
            SaveDochazkaRequest inValue = new SaveDochazkaRequest();
            inValue.Body = new SaveDochazkaRequestBody();
            inValue.Body.sUzivJmeno = sUzivJmeno;
            inValue.Body.sHeslo = sHeslo;
            inValue.Body.sXmlSeznamDochazky = sXmlSeznamDochazky;
            SaveDochazkaResponse retVal = ((SOLServiceSoap)(this)).SaveDochazka(inValue);
            return retVal.Body.SaveDochazkaResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SaveDochazkaResponse> SOLServiceSoap.SaveDochazkaAsync(SaveDochazkaRequest request) {
            return base.Channel.SaveDochazkaAsync(request);
        }
        
        public System.Threading.Tasks.Task<SaveDochazkaResponse> SaveDochazkaAsync(string sUzivJmeno, string sHeslo, string sXmlSeznamDochazky) {
            SaveDochazkaRequest inValue = new SaveDochazkaRequest();
            inValue.Body = new SaveDochazkaRequestBody();
            inValue.Body.sUzivJmeno = sUzivJmeno;
            inValue.Body.sHeslo = sHeslo;
            inValue.Body.sXmlSeznamDochazky = sXmlSeznamDochazky;
            return ((SOLServiceSoap)(this)).SaveDochazkaAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ExportSkolniAkceResponse SOLServiceSoap.ExportSkolniAkce(ExportSkolniAkceRequest request) {
            return base.Channel.ExportSkolniAkce(request);
        }
        
        public string ExportSkolniAkce(string loginOrganizace, string hesloOrganizace, System.DateTime datumOd, System.DateTime datumDo) {
            ExportSkolniAkceRequest inValue = new ExportSkolniAkceRequest();
            inValue.Body = new ExportSkolniAkceRequestBody();
            inValue.Body.loginOrganizace = loginOrganizace;
            inValue.Body.hesloOrganizace = hesloOrganizace;
            inValue.Body.datumOd = datumOd;
            inValue.Body.datumDo = datumDo;
            ExportSkolniAkceResponse retVal = ((SOLServiceSoap)(this)).ExportSkolniAkce(inValue);
            return retVal.Body.ExportSkolniAkceResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ExportSkolniAkceResponse> SOLServiceSoap.ExportSkolniAkceAsync(ExportSkolniAkceRequest request) {
            return base.Channel.ExportSkolniAkceAsync(request);
        }
        
        public System.Threading.Tasks.Task<ExportSkolniAkceResponse> ExportSkolniAkceAsync(string loginOrganizace, string hesloOrganizace, System.DateTime datumOd, System.DateTime datumDo) {
            ExportSkolniAkceRequest inValue = new ExportSkolniAkceRequest();
            inValue.Body = new ExportSkolniAkceRequestBody();
            inValue.Body.loginOrganizace = loginOrganizace;
            inValue.Body.hesloOrganizace = hesloOrganizace;
            inValue.Body.datumOd = datumOd;
            inValue.Body.datumDo = datumDo;
            return ((SOLServiceSoap)(this)).ExportSkolniAkceAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDruhyHodnoceniResponse SOLServiceSoap.GetDruhyHodnoceni(GetDruhyHodnoceniRequest request) {
            return base.Channel.GetDruhyHodnoceni(request);
        }
        
        public string GetDruhyHodnoceni(string sUzivJmeno, string sHeslo) {
            GetDruhyHodnoceniRequest inValue = new GetDruhyHodnoceniRequest();
            inValue.Body = new GetDruhyHodnoceniRequestBody();
            inValue.Body.sUzivJmeno = sUzivJmeno;
            inValue.Body.sHeslo = sHeslo;
            GetDruhyHodnoceniResponse retVal = ((SOLServiceSoap)(this)).GetDruhyHodnoceni(inValue);
            return retVal.Body.GetDruhyHodnoceniResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetDruhyHodnoceniResponse> SOLServiceSoap.GetDruhyHodnoceniAsync(GetDruhyHodnoceniRequest request) {
            return base.Channel.GetDruhyHodnoceniAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetDruhyHodnoceniResponse> GetDruhyHodnoceniAsync(string sUzivJmeno, string sHeslo) {
            GetDruhyHodnoceniRequest inValue = new GetDruhyHodnoceniRequest();
            inValue.Body = new GetDruhyHodnoceniRequestBody();
            inValue.Body.sUzivJmeno = sUzivJmeno;
            inValue.Body.sHeslo = sHeslo;
            return ((SOLServiceSoap)(this)).GetDruhyHodnoceniAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetHodnoceniResponse SOLServiceSoap.GetHodnoceni(GetHodnoceniRequest request) {
            return base.Channel.GetHodnoceni(request);
        }
        
        public string GetHodnoceni(string sUzivJmeno, string sHeslo, System.DateTime dtOd, System.DateTime dtDo) {
            GetHodnoceniRequest inValue = new GetHodnoceniRequest();
            inValue.Body = new GetHodnoceniRequestBody();
            inValue.Body.sUzivJmeno = sUzivJmeno;
            inValue.Body.sHeslo = sHeslo;
            inValue.Body.dtOd = dtOd;
            inValue.Body.dtDo = dtDo;
            GetHodnoceniResponse retVal = ((SOLServiceSoap)(this)).GetHodnoceni(inValue);
            return retVal.Body.GetHodnoceniResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetHodnoceniResponse> SOLServiceSoap.GetHodnoceniAsync(GetHodnoceniRequest request) {
            return base.Channel.GetHodnoceniAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetHodnoceniResponse> GetHodnoceniAsync(string sUzivJmeno, string sHeslo, System.DateTime dtOd, System.DateTime dtDo) {
            GetHodnoceniRequest inValue = new GetHodnoceniRequest();
            inValue.Body = new GetHodnoceniRequestBody();
            inValue.Body.sUzivJmeno = sUzivJmeno;
            inValue.Body.sHeslo = sHeslo;
            inValue.Body.dtOd = dtOd;
            inValue.Body.dtDo = dtDo;
            return ((SOLServiceSoap)(this)).GetHodnoceniAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SaveHodnoceniResponse SOLServiceSoap.SaveHodnoceni(SaveHodnoceniRequest request) {
            return base.Channel.SaveHodnoceni(request);
        }
        
        public string SaveHodnoceni(string sUzivJmeno, string sHeslo, string sXmlSeznamHodnoceni) {
            SaveHodnoceniRequest inValue = new SaveHodnoceniRequest();
            inValue.Body = new SaveHodnoceniRequestBody();
            inValue.Body.sUzivJmeno = sUzivJmeno;
            inValue.Body.sHeslo = sHeslo;
            inValue.Body.sXmlSeznamHodnoceni = sXmlSeznamHodnoceni;
            SaveHodnoceniResponse retVal = ((SOLServiceSoap)(this)).SaveHodnoceni(inValue);
            return retVal.Body.SaveHodnoceniResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SaveHodnoceniResponse> SOLServiceSoap.SaveHodnoceniAsync(SaveHodnoceniRequest request) {
            return base.Channel.SaveHodnoceniAsync(request);
        }
        
        public System.Threading.Tasks.Task<SaveHodnoceniResponse> SaveHodnoceniAsync(string sUzivJmeno, string sHeslo, string sXmlSeznamHodnoceni) {
            SaveHodnoceniRequest inValue = new SaveHodnoceniRequest();
            inValue.Body = new SaveHodnoceniRequestBody();
            inValue.Body.sUzivJmeno = sUzivJmeno;
            inValue.Body.sHeslo = sHeslo;
            inValue.Body.sXmlSeznamHodnoceni = sXmlSeznamHodnoceni;
            return ((SOLServiceSoap)(this)).SaveHodnoceniAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ExportSeznamOsobOlatResponse SOLServiceSoap.ExportSeznamOsobOlat(ExportSeznamOsobOlatRequest request) {
            return base.Channel.ExportSeznamOsobOlat(request);
        }
        
        public SeznamOsobOlat ExportSeznamOsobOlat(string orgLogin, string orgHeslo, long timestamp) {
            ExportSeznamOsobOlatRequest inValue = new ExportSeznamOsobOlatRequest();
            inValue.Body = new ExportSeznamOsobOlatRequestBody();
            inValue.Body.orgLogin = orgLogin;
            inValue.Body.orgHeslo = orgHeslo;
            inValue.Body.timestamp = timestamp;
            ExportSeznamOsobOlatResponse retVal = ((SOLServiceSoap)(this)).ExportSeznamOsobOlat(inValue);
            return retVal.Body.SeznamOsob;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ExportSeznamOsobOlatResponse> SOLServiceSoap.ExportSeznamOsobOlatAsync(ExportSeznamOsobOlatRequest request) {
            return base.Channel.ExportSeznamOsobOlatAsync(request);
        }
        
        public System.Threading.Tasks.Task<ExportSeznamOsobOlatResponse> ExportSeznamOsobOlatAsync(string orgLogin, string orgHeslo, long timestamp) {
            ExportSeznamOsobOlatRequest inValue = new ExportSeznamOsobOlatRequest();
            inValue.Body = new ExportSeznamOsobOlatRequestBody();
            inValue.Body.orgLogin = orgLogin;
            inValue.Body.orgHeslo = orgHeslo;
            inValue.Body.timestamp = timestamp;
            return ((SOLServiceSoap)(this)).ExportSeznamOsobOlatAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ImportOlatLoginyResponse SOLServiceSoap.ImportOlatLoginy(ImportOlatLoginyRequest request) {
            return base.Channel.ImportOlatLoginy(request);
        }
        
        public ImportOlatLoginVysledek ImportOlatLoginy(string orgLogin, string orgHeslo, ImportOlatLoginVstup loginy) {
            ImportOlatLoginyRequest inValue = new ImportOlatLoginyRequest();
            inValue.Body = new ImportOlatLoginyRequestBody();
            inValue.Body.orgLogin = orgLogin;
            inValue.Body.orgHeslo = orgHeslo;
            inValue.Body.loginy = loginy;
            ImportOlatLoginyResponse retVal = ((SOLServiceSoap)(this)).ImportOlatLoginy(inValue);
            return retVal.Body.ImportOlatLoginyResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ImportOlatLoginyResponse> SOLServiceSoap.ImportOlatLoginyAsync(ImportOlatLoginyRequest request) {
            return base.Channel.ImportOlatLoginyAsync(request);
        }
        
        public System.Threading.Tasks.Task<ImportOlatLoginyResponse> ImportOlatLoginyAsync(string orgLogin, string orgHeslo, ImportOlatLoginVstup loginy) {
            ImportOlatLoginyRequest inValue = new ImportOlatLoginyRequest();
            inValue.Body = new ImportOlatLoginyRequestBody();
            inValue.Body.orgLogin = orgLogin;
            inValue.Body.orgHeslo = orgHeslo;
            inValue.Body.loginy = loginy;
            return ((SOLServiceSoap)(this)).ImportOlatLoginyAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ZiskejOlatLoginPodleSolLoginuResponse SOLServiceSoap.ZiskejOlatLoginPodleSolLoginu(ZiskejOlatLoginPodleSolLoginuRequest request) {
            return base.Channel.ZiskejOlatLoginPodleSolLoginu(request);
        }
        
        public OlatLoginVysledek ZiskejOlatLoginPodleSolLoginu(string orgLogin, string orgHeslo, string solLogin) {
            ZiskejOlatLoginPodleSolLoginuRequest inValue = new ZiskejOlatLoginPodleSolLoginuRequest();
            inValue.Body = new ZiskejOlatLoginPodleSolLoginuRequestBody();
            inValue.Body.orgLogin = orgLogin;
            inValue.Body.orgHeslo = orgHeslo;
            inValue.Body.solLogin = solLogin;
            ZiskejOlatLoginPodleSolLoginuResponse retVal = ((SOLServiceSoap)(this)).ZiskejOlatLoginPodleSolLoginu(inValue);
            return retVal.Body.ZiskejOlatLoginPodleSolLoginuResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ZiskejOlatLoginPodleSolLoginuResponse> SOLServiceSoap.ZiskejOlatLoginPodleSolLoginuAsync(ZiskejOlatLoginPodleSolLoginuRequest request) {
            return base.Channel.ZiskejOlatLoginPodleSolLoginuAsync(request);
        }
        
        public System.Threading.Tasks.Task<ZiskejOlatLoginPodleSolLoginuResponse> ZiskejOlatLoginPodleSolLoginuAsync(string orgLogin, string orgHeslo, string solLogin) {
            ZiskejOlatLoginPodleSolLoginuRequest inValue = new ZiskejOlatLoginPodleSolLoginuRequest();
            inValue.Body = new ZiskejOlatLoginPodleSolLoginuRequestBody();
            inValue.Body.orgLogin = orgLogin;
            inValue.Body.orgHeslo = orgHeslo;
            inValue.Body.solLogin = solLogin;
            return ((SOLServiceSoap)(this)).ZiskejOlatLoginPodleSolLoginuAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ExportSeznamTridOlatResponse SOLServiceSoap.ExportSeznamTridOlat(ExportSeznamTridOlatRequest request) {
            return base.Channel.ExportSeznamTridOlat(request);
        }
        
        public SeznamTridOlat ExportSeznamTridOlat(string orgLogin, string orgHeslo, long timestamp) {
            ExportSeznamTridOlatRequest inValue = new ExportSeznamTridOlatRequest();
            inValue.Body = new ExportSeznamTridOlatRequestBody();
            inValue.Body.orgLogin = orgLogin;
            inValue.Body.orgHeslo = orgHeslo;
            inValue.Body.timestamp = timestamp;
            ExportSeznamTridOlatResponse retVal = ((SOLServiceSoap)(this)).ExportSeznamTridOlat(inValue);
            return retVal.Body.SeznamTrid;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ExportSeznamTridOlatResponse> SOLServiceSoap.ExportSeznamTridOlatAsync(ExportSeznamTridOlatRequest request) {
            return base.Channel.ExportSeznamTridOlatAsync(request);
        }
        
        public System.Threading.Tasks.Task<ExportSeznamTridOlatResponse> ExportSeznamTridOlatAsync(string orgLogin, string orgHeslo, long timestamp) {
            ExportSeznamTridOlatRequest inValue = new ExportSeznamTridOlatRequest();
            inValue.Body = new ExportSeznamTridOlatRequestBody();
            inValue.Body.orgLogin = orgLogin;
            inValue.Body.orgHeslo = orgHeslo;
            inValue.Body.timestamp = timestamp;
            return ((SOLServiceSoap)(this)).ExportSeznamTridOlatAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ExportOsobyVeSkupineOlatResponse SOLServiceSoap.ExportOsobyVeSkupineOlat(ExportOsobyVeSkupineOlatRequest request) {
            return base.Channel.ExportOsobyVeSkupineOlat(request);
        }
        
        public OsobyVeSkupineOlat ExportOsobyVeSkupineOlat(string orgLogin, string orgHeslo, long timestamp, string skupinaID) {
            ExportOsobyVeSkupineOlatRequest inValue = new ExportOsobyVeSkupineOlatRequest();
            inValue.Body = new ExportOsobyVeSkupineOlatRequestBody();
            inValue.Body.orgLogin = orgLogin;
            inValue.Body.orgHeslo = orgHeslo;
            inValue.Body.timestamp = timestamp;
            inValue.Body.skupinaID = skupinaID;
            ExportOsobyVeSkupineOlatResponse retVal = ((SOLServiceSoap)(this)).ExportOsobyVeSkupineOlat(inValue);
            return retVal.Body.OsobyVeSkupine;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ExportOsobyVeSkupineOlatResponse> SOLServiceSoap.ExportOsobyVeSkupineOlatAsync(ExportOsobyVeSkupineOlatRequest request) {
            return base.Channel.ExportOsobyVeSkupineOlatAsync(request);
        }
        
        public System.Threading.Tasks.Task<ExportOsobyVeSkupineOlatResponse> ExportOsobyVeSkupineOlatAsync(string orgLogin, string orgHeslo, long timestamp, string skupinaID) {
            ExportOsobyVeSkupineOlatRequest inValue = new ExportOsobyVeSkupineOlatRequest();
            inValue.Body = new ExportOsobyVeSkupineOlatRequestBody();
            inValue.Body.orgLogin = orgLogin;
            inValue.Body.orgHeslo = orgHeslo;
            inValue.Body.timestamp = timestamp;
            inValue.Body.skupinaID = skupinaID;
            return ((SOLServiceSoap)(this)).ExportOsobyVeSkupineOlatAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ExportVyucovaniXMLResponse SOLServiceSoap.ExportVyucovaniXML(ExportVyucovaniXMLRequest request) {
            return base.Channel.ExportVyucovaniXML(request);
        }
        
        public string ExportVyucovaniXML(string login, string heslo, System.DateTime zacatekIntervalu, System.DateTime konecIntervalu) {
            ExportVyucovaniXMLRequest inValue = new ExportVyucovaniXMLRequest();
            inValue.Body = new ExportVyucovaniXMLRequestBody();
            inValue.Body.login = login;
            inValue.Body.heslo = heslo;
            inValue.Body.zacatekIntervalu = zacatekIntervalu;
            inValue.Body.konecIntervalu = konecIntervalu;
            ExportVyucovaniXMLResponse retVal = ((SOLServiceSoap)(this)).ExportVyucovaniXML(inValue);
            return retVal.Body.ExportVyucovaniXMLResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ExportVyucovaniXMLResponse> SOLServiceSoap.ExportVyucovaniXMLAsync(ExportVyucovaniXMLRequest request) {
            return base.Channel.ExportVyucovaniXMLAsync(request);
        }
        
        public System.Threading.Tasks.Task<ExportVyucovaniXMLResponse> ExportVyucovaniXMLAsync(string login, string heslo, System.DateTime zacatekIntervalu, System.DateTime konecIntervalu) {
            ExportVyucovaniXMLRequest inValue = new ExportVyucovaniXMLRequest();
            inValue.Body = new ExportVyucovaniXMLRequestBody();
            inValue.Body.login = login;
            inValue.Body.heslo = heslo;
            inValue.Body.zacatekIntervalu = zacatekIntervalu;
            inValue.Body.konecIntervalu = konecIntervalu;
            return ((SOLServiceSoap)(this)).ExportVyucovaniXMLAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ExportDochazkaUvolneniXMLResponse SOLServiceSoap.ExportDochazkaUvolneniXML(ExportDochazkaUvolneniXMLRequest request) {
            return base.Channel.ExportDochazkaUvolneniXML(request);
        }
        
        public string ExportDochazkaUvolneniXML(string login, string heslo, System.DateTime zacatekIntervalu, System.DateTime konecIntervalu) {
            ExportDochazkaUvolneniXMLRequest inValue = new ExportDochazkaUvolneniXMLRequest();
            inValue.Body = new ExportDochazkaUvolneniXMLRequestBody();
            inValue.Body.login = login;
            inValue.Body.heslo = heslo;
            inValue.Body.zacatekIntervalu = zacatekIntervalu;
            inValue.Body.konecIntervalu = konecIntervalu;
            ExportDochazkaUvolneniXMLResponse retVal = ((SOLServiceSoap)(this)).ExportDochazkaUvolneniXML(inValue);
            return retVal.Body.ExportDochazkaUvolneniXMLResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ExportDochazkaUvolneniXMLResponse> SOLServiceSoap.ExportDochazkaUvolneniXMLAsync(ExportDochazkaUvolneniXMLRequest request) {
            return base.Channel.ExportDochazkaUvolneniXMLAsync(request);
        }
        
        public System.Threading.Tasks.Task<ExportDochazkaUvolneniXMLResponse> ExportDochazkaUvolneniXMLAsync(string login, string heslo, System.DateTime zacatekIntervalu, System.DateTime konecIntervalu) {
            ExportDochazkaUvolneniXMLRequest inValue = new ExportDochazkaUvolneniXMLRequest();
            inValue.Body = new ExportDochazkaUvolneniXMLRequestBody();
            inValue.Body.login = login;
            inValue.Body.heslo = heslo;
            inValue.Body.zacatekIntervalu = zacatekIntervalu;
            inValue.Body.konecIntervalu = konecIntervalu;
            return ((SOLServiceSoap)(this)).ExportDochazkaUvolneniXMLAsync(inValue);
        }
    }
}

#pragma warning restore 1591
