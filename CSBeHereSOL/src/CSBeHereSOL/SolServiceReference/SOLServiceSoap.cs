#pragma warning disable 1591

namespace CSBeHereSOL.SolServiceReference {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SolServiceReference.SOLServiceSoap")]
    public interface SOLServiceSoap {
        
        // CODEGEN: Generating message contract since the wrapper name (TestRequest) of message Test does not match the default value (Test)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/Test", ReplyAction="*")]
        TestResponse Test(TestRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/Test", ReplyAction="*")]
        System.Threading.Tasks.Task<TestResponse> TestAsync(TestRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (ExportSeznamOsobRequest) of message ExportSeznamOsob does not match the default value (ExportSeznamOsob)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ExportSeznamOsob", ReplyAction="*")]
        ExportSeznamOsobResponse ExportSeznamOsob(ExportSeznamOsobRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ExportSeznamOsob", ReplyAction="*")]
        System.Threading.Tasks.Task<ExportSeznamOsobResponse> ExportSeznamOsobAsync(ExportSeznamOsobRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (ExportSeznamOsobVcetneOdeslychStudentuRequest) of message ExportSeznamOsobVcetneOdeslychStudentu does not match the default value (ExportSeznamOsobVcetneOdeslychStudentu)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ExportSeznamOsobVcetneOdeslychStudentu", ReplyAction="*")]
        ExportSeznamOsobVcetneOdeslychStudentuResponse ExportSeznamOsobVcetneOdeslychStudentu(ExportSeznamOsobVcetneOdeslychStudentuRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ExportSeznamOsobVcetneOdeslychStudentu", ReplyAction="*")]
        System.Threading.Tasks.Task<ExportSeznamOsobVcetneOdeslychStudentuResponse> ExportSeznamOsobVcetneOdeslychStudentuAsync(ExportSeznamOsobVcetneOdeslychStudentuRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (ExportSeznamOsobVcetneOdeslychStudentuXsdRequest) of message ExportSeznamOsobVcetneOdeslychStudentuXsd does not match the default value (ExportSeznamOsobVcetneOdeslychStudentuXsd)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ExportSeznamOsobVcetneOdeslychStudentuXsd", ReplyAction="*")]
        ExportSeznamOsobVcetneOdeslychStudentuXsdResponse ExportSeznamOsobVcetneOdeslychStudentuXsd(ExportSeznamOsobVcetneOdeslychStudentuXsdRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ExportSeznamOsobVcetneOdeslychStudentuXsd", ReplyAction="*")]
        System.Threading.Tasks.Task<ExportSeznamOsobVcetneOdeslychStudentuXsdResponse> ExportSeznamOsobVcetneOdeslychStudentuXsdAsync(ExportSeznamOsobVcetneOdeslychStudentuXsdRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (ExportSeznamOsobXsdRequest) of message ExportSeznamOsobXsd does not match the default value (ExportSeznamOsobXsd)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ExportSeznamOsobXsd", ReplyAction="*")]
        ExportSeznamOsobXsdResponse ExportSeznamOsobXsd(ExportSeznamOsobXsdRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ExportSeznamOsobXsd", ReplyAction="*")]
        System.Threading.Tasks.Task<ExportSeznamOsobXsdResponse> ExportSeznamOsobXsdAsync(ExportSeznamOsobXsdRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (ImportSeznamOsobRequest) of message ImportSeznamOsob does not match the default value (ImportSeznamOsob)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ImportSeznamOsob", ReplyAction="*")]
        ImportSeznamOsobResponse ImportSeznamOsob(ImportSeznamOsobRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ImportSeznamOsob", ReplyAction="*")]
        System.Threading.Tasks.Task<ImportSeznamOsobResponse> ImportSeznamOsobAsync(ImportSeznamOsobRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (ImportSeznamOsobXsdRequest) of message ImportSeznamOsobXsd does not match the default value (ImportSeznamOsobXsd)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ImportSeznamOsobXsd", ReplyAction="*")]
        ImportSeznamOsobXsdResponse ImportSeznamOsobXsd(ImportSeznamOsobXsdRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ImportSeznamOsobXsd", ReplyAction="*")]
        System.Threading.Tasks.Task<ImportSeznamOsobXsdResponse> ImportSeznamOsobXsdAsync(ImportSeznamOsobXsdRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (ImportSeznamOsobXsdVstupRequest) of message ImportSeznamOsobXsdVstup does not match the default value (ImportSeznamOsobXsdVstup)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ImportSeznamOsobXsdVstup", ReplyAction="*")]
        ImportSeznamOsobXsdVstupResponse ImportSeznamOsobXsdVstup(ImportSeznamOsobXsdVstupRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ImportSeznamOsobXsdVstup", ReplyAction="*")]
        System.Threading.Tasks.Task<ImportSeznamOsobXsdVstupResponse> ImportSeznamOsobXsdVstupAsync(ImportSeznamOsobXsdVstupRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (ImportPrichodyOdchodyRequest) of message ImportPrichodyOdchody does not match the default value (ImportPrichodyOdchody)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ImportPrichodyOdchody", ReplyAction="*")]
        ImportPrichodyOdchodyResponse ImportPrichodyOdchody(ImportPrichodyOdchodyRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ImportPrichodyOdchody", ReplyAction="*")]
        System.Threading.Tasks.Task<ImportPrichodyOdchodyResponse> ImportPrichodyOdchodyAsync(ImportPrichodyOdchodyRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (ImportPrichodyOdchodyXsdRequest) of message ImportPrichodyOdchodyXsd does not match the default value (ImportPrichodyOdchodyXsd)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ImportPrichodyOdchodyXsd", ReplyAction="*")]
        ImportPrichodyOdchodyXsdResponse ImportPrichodyOdchodyXsd(ImportPrichodyOdchodyXsdRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ImportPrichodyOdchodyXsd", ReplyAction="*")]
        System.Threading.Tasks.Task<ImportPrichodyOdchodyXsdResponse> ImportPrichodyOdchodyXsdAsync(ImportPrichodyOdchodyXsdRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (ImportPrichodyOdchodyXsdVstupRequest) of message ImportPrichodyOdchodyXsdVstup does not match the default value (ImportPrichodyOdchodyXsdVstup)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ImportPrichodyOdchodyXsdVstup", ReplyAction="*")]
        ImportPrichodyOdchodyXsdVstupResponse ImportPrichodyOdchodyXsdVstup(ImportPrichodyOdchodyXsdVstupRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ImportPrichodyOdchodyXsdVstup", ReplyAction="*")]
        System.Threading.Tasks.Task<ImportPrichodyOdchodyXsdVstupResponse> ImportPrichodyOdchodyXsdVstupAsync(ImportPrichodyOdchodyXsdVstupRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetKalendarUciteleRequest) of message GetKalendarUcitele does not match the default value (GetKalendarUcitele)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetKalendarUcitele", ReplyAction="*")]
        GetKalendarUciteleResponse GetKalendarUcitele(GetKalendarUciteleRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetKalendarUcitele", ReplyAction="*")]
        System.Threading.Tasks.Task<GetKalendarUciteleResponse> GetKalendarUciteleAsync(GetKalendarUciteleRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (AuthenticateUserRequest) of message AuthenticateUser does not match the default value (AuthenticateUser)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AuthenticateUser", ReplyAction="*")]
        AuthenticateUserResponse AuthenticateUser(AuthenticateUserRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AuthenticateUser", ReplyAction="*")]
        System.Threading.Tasks.Task<AuthenticateUserResponse> AuthenticateUserAsync(AuthenticateUserRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetUserInfoRequest) of message GetUserInfo does not match the default value (GetUserInfo)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetUserInfo", ReplyAction="*")]
        GetUserInfoResponse GetUserInfo(GetUserInfoRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetUserInfo", ReplyAction="*")]
        System.Threading.Tasks.Task<GetUserInfoResponse> GetUserInfoAsync(GetUserInfoRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetStupniceHodnoceniRequest) of message GetStupniceHodnoceni does not match the default value (GetStupniceHodnoceni)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetStupniceHodnoceni", ReplyAction="*")]
        GetStupniceHodnoceniResponse GetStupniceHodnoceni(GetStupniceHodnoceniRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetStupniceHodnoceni", ReplyAction="*")]
        System.Threading.Tasks.Task<GetStupniceHodnoceniResponse> GetStupniceHodnoceniAsync(GetStupniceHodnoceniRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetObdobiDneRequest) of message GetObdobiDne does not match the default value (GetObdobiDne)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetObdobiDne", ReplyAction="*")]
        GetObdobiDneResponse GetObdobiDne(GetObdobiDneRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetObdobiDne", ReplyAction="*")]
        System.Threading.Tasks.Task<GetObdobiDneResponse> GetObdobiDneAsync(GetObdobiDneRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetZapisyTridniceRequest) of message GetZapisyTridnice does not match the default value (GetZapisyTridnice)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetZapisyTridnice", ReplyAction="*")]
        GetZapisyTridniceResponse GetZapisyTridnice(GetZapisyTridniceRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetZapisyTridnice", ReplyAction="*")]
        System.Threading.Tasks.Task<GetZapisyTridniceResponse> GetZapisyTridniceAsync(GetZapisyTridniceRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (SaveZapisyTridniceRequest) of message SaveZapisyTridnice does not match the default value (SaveZapisyTridnice)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SaveZapisyTridnice", ReplyAction="*")]
        SaveZapisyTridniceResponse SaveZapisyTridnice(SaveZapisyTridniceRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SaveZapisyTridnice", ReplyAction="*")]
        System.Threading.Tasks.Task<SaveZapisyTridniceResponse> SaveZapisyTridniceAsync(SaveZapisyTridniceRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetOsobyVeTrideRequest) of message GetOsobyVeTride does not match the default value (GetOsobyVeTride)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetOsobyVeTride", ReplyAction="*")]
        GetOsobyVeTrideResponse GetOsobyVeTride(GetOsobyVeTrideRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetOsobyVeTride", ReplyAction="*")]
        System.Threading.Tasks.Task<GetOsobyVeTrideResponse> GetOsobyVeTrideAsync(GetOsobyVeTrideRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetDochazkaRequest) of message GetDochazka does not match the default value (GetDochazka)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetDochazka", ReplyAction="*")]
        GetDochazkaResponse GetDochazka(GetDochazkaRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetDochazka", ReplyAction="*")]
        System.Threading.Tasks.Task<GetDochazkaResponse> GetDochazkaAsync(GetDochazkaRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (SaveDochazkaRequest) of message SaveDochazka does not match the default value (SaveDochazka)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SaveDochazka", ReplyAction="*")]
        SaveDochazkaResponse SaveDochazka(SaveDochazkaRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SaveDochazka", ReplyAction="*")]
        System.Threading.Tasks.Task<SaveDochazkaResponse> SaveDochazkaAsync(SaveDochazkaRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (ExportSkolniAkceRequest) of message ExportSkolniAkce does not match the default value (ExportSkolniAkce)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ExportSkolniAkce", ReplyAction="*")]
        ExportSkolniAkceResponse ExportSkolniAkce(ExportSkolniAkceRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ExportSkolniAkce", ReplyAction="*")]
        System.Threading.Tasks.Task<ExportSkolniAkceResponse> ExportSkolniAkceAsync(ExportSkolniAkceRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetDruhyHodnoceniRequest) of message GetDruhyHodnoceni does not match the default value (GetDruhyHodnoceni)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetDruhyHodnoceni", ReplyAction="*")]
        GetDruhyHodnoceniResponse GetDruhyHodnoceni(GetDruhyHodnoceniRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetDruhyHodnoceni", ReplyAction="*")]
        System.Threading.Tasks.Task<GetDruhyHodnoceniResponse> GetDruhyHodnoceniAsync(GetDruhyHodnoceniRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetHodnoceniRequest) of message GetHodnoceni does not match the default value (GetHodnoceni)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetHodnoceni", ReplyAction="*")]
        GetHodnoceniResponse GetHodnoceni(GetHodnoceniRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetHodnoceni", ReplyAction="*")]
        System.Threading.Tasks.Task<GetHodnoceniResponse> GetHodnoceniAsync(GetHodnoceniRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (SaveHodnoceniRequest) of message SaveHodnoceni does not match the default value (SaveHodnoceni)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SaveHodnoceni", ReplyAction="*")]
        SaveHodnoceniResponse SaveHodnoceni(SaveHodnoceniRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SaveHodnoceni", ReplyAction="*")]
        System.Threading.Tasks.Task<SaveHodnoceniResponse> SaveHodnoceniAsync(SaveHodnoceniRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (ExportSeznamOsobOlatRequest) of message ExportSeznamOsobOlat does not match the default value (ExportSeznamOsobOlat)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ExportSeznamOsobOlat", ReplyAction="*")]
        ExportSeznamOsobOlatResponse ExportSeznamOsobOlat(ExportSeznamOsobOlatRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ExportSeznamOsobOlat", ReplyAction="*")]
        System.Threading.Tasks.Task<ExportSeznamOsobOlatResponse> ExportSeznamOsobOlatAsync(ExportSeznamOsobOlatRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (ImportOlatLoginyRequest) of message ImportOlatLoginy does not match the default value (ImportOlatLoginy)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ImportOlatLoginy", ReplyAction="*")]
        ImportOlatLoginyResponse ImportOlatLoginy(ImportOlatLoginyRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ImportOlatLoginy", ReplyAction="*")]
        System.Threading.Tasks.Task<ImportOlatLoginyResponse> ImportOlatLoginyAsync(ImportOlatLoginyRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (ZiskejOlatLoginPodleSolLoginuRequest) of message ZiskejOlatLoginPodleSolLoginu does not match the default value (ZiskejOlatLoginPodleSolLoginu)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ZiskejOlatLoginPodleSolLoginu", ReplyAction="*")]
        ZiskejOlatLoginPodleSolLoginuResponse ZiskejOlatLoginPodleSolLoginu(ZiskejOlatLoginPodleSolLoginuRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ZiskejOlatLoginPodleSolLoginu", ReplyAction="*")]
        System.Threading.Tasks.Task<ZiskejOlatLoginPodleSolLoginuResponse> ZiskejOlatLoginPodleSolLoginuAsync(ZiskejOlatLoginPodleSolLoginuRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (ExportSeznamTridOlatRequest) of message ExportSeznamTridOlat does not match the default value (ExportSeznamTridOlat)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ExportSeznamTridOlat", ReplyAction="*")]
        ExportSeznamTridOlatResponse ExportSeznamTridOlat(ExportSeznamTridOlatRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ExportSeznamTridOlat", ReplyAction="*")]
        System.Threading.Tasks.Task<ExportSeznamTridOlatResponse> ExportSeznamTridOlatAsync(ExportSeznamTridOlatRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (ExportOsobyVeSkupineOlatRequest) of message ExportOsobyVeSkupineOlat does not match the default value (ExportOsobyVeSkupineOlat)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ExportOsobyVeSkupineOlat", ReplyAction="*")]
        ExportOsobyVeSkupineOlatResponse ExportOsobyVeSkupineOlat(ExportOsobyVeSkupineOlatRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ExportOsobyVeSkupineOlat", ReplyAction="*")]
        System.Threading.Tasks.Task<ExportOsobyVeSkupineOlatResponse> ExportOsobyVeSkupineOlatAsync(ExportOsobyVeSkupineOlatRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (ExportVyucovaniXMLRequest) of message ExportVyucovaniXML does not match the default value (ExportVyucovaniXML)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ExportVyucovaniXML", ReplyAction="*")]
        ExportVyucovaniXMLResponse ExportVyucovaniXML(ExportVyucovaniXMLRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ExportVyucovaniXML", ReplyAction="*")]
        System.Threading.Tasks.Task<ExportVyucovaniXMLResponse> ExportVyucovaniXMLAsync(ExportVyucovaniXMLRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (ExportDochazkaUvolneniXMLRequest) of message ExportDochazkaUvolneniXML does not match the default value (ExportDochazkaUvolneniXML)
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ExportDochazkaUvolneniXML", ReplyAction="*")]
        ExportDochazkaUvolneniXMLResponse ExportDochazkaUvolneniXML(ExportDochazkaUvolneniXMLRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ExportDochazkaUvolneniXML", ReplyAction="*")]
        System.Threading.Tasks.Task<ExportDochazkaUvolneniXMLResponse> ExportDochazkaUvolneniXMLAsync(ExportDochazkaUvolneniXMLRequest request);
    }
}

#pragma warning restore 1591
