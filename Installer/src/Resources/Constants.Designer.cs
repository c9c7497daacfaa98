namespace Installer.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Constants {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Constants() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Installer.Resources.Constants", typeof(Constants).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AdminTabHeadline {
            get {
                return ResourceManager.GetString("AdminTabHeadline", resourceCulture);
            }
        }
        
        public static string AppLocalPath {
            get {
                return ResourceManager.GetString("AppLocalPath", resourceCulture);
            }
        }
        
        public static string BackBt {
            get {
                return ResourceManager.GetString("BackBt", resourceCulture);
            }
        }
        
        public static string BrowseBt {
            get {
                return ResourceManager.GetString("BrowseBt", resourceCulture);
            }
        }
        
        public static string CancelBt {
            get {
                return ResourceManager.GetString("CancelBt", resourceCulture);
            }
        }
        
        public static string CertificateName {
            get {
                return ResourceManager.GetString("CertificateName", resourceCulture);
            }
        }
        
        public static string Client_clientLocation {
            get {
                return ResourceManager.GetString("Client_clientLocation", resourceCulture);
            }
        }
        
        public static string Client_desktopShortcut {
            get {
                return ResourceManager.GetString("Client_desktopShortcut", resourceCulture);
            }
        }
        
        public static string Client_startShortcut {
            get {
                return ResourceManager.GetString("Client_startShortcut", resourceCulture);
            }
        }
        
        public static string Client_webShortcut {
            get {
                return ResourceManager.GetString("Client_webShortcut", resourceCulture);
            }
        }
        
        public static string ClientLocalPath {
            get {
                return ResourceManager.GetString("ClientLocalPath", resourceCulture);
            }
        }
        
        public static string ClientTabHeadline {
            get {
                return ResourceManager.GetString("ClientTabHeadline", resourceCulture);
            }
        }
        
        public static string CloseBt {
            get {
                return ResourceManager.GetString("CloseBt", resourceCulture);
            }
        }
        
        public static string DatabaseName {
            get {
                return ResourceManager.GetString("DatabaseName", resourceCulture);
            }
        }
        
        public static string DatabaseTabHeadline {
            get {
                return ResourceManager.GetString("DatabaseTabHeadline", resourceCulture);
            }
        }
        
        public static string Db_backupName {
            get {
                return ResourceManager.GetString("Db_backupName", resourceCulture);
            }
        }
        
        public static string Db_csbhAdmin_header {
            get {
                return ResourceManager.GetString("Db_csbhAdmin_header", resourceCulture);
            }
        }
        
        public static string Db_csbhAdmin_login {
            get {
                return ResourceManager.GetString("Db_csbhAdmin_login", resourceCulture);
            }
        }
        
        public static string Db_csbhAdmin_pwd {
            get {
                return ResourceManager.GetString("Db_csbhAdmin_pwd", resourceCulture);
            }
        }
        
        public static string Db_csbhAdmin_pwd2 {
            get {
                return ResourceManager.GetString("Db_csbhAdmin_pwd2", resourceCulture);
            }
        }
        
        public static string Db_csbhAdmin_sameAswin {
            get {
                return ResourceManager.GetString("Db_csbhAdmin_sameAswin", resourceCulture);
            }
        }
        
        public static string Db_database_header {
            get {
                return ResourceManager.GetString("Db_database_header", resourceCulture);
            }
        }
        
        public static string Db_databaseName {
            get {
                return ResourceManager.GetString("Db_databaseName", resourceCulture);
            }
        }
        
        public static string Db_shouldBackup {
            get {
                return ResourceManager.GetString("Db_shouldBackup", resourceCulture);
            }
        }
        
        public static string Db_sqlInstanceName {
            get {
                return ResourceManager.GetString("Db_sqlInstanceName", resourceCulture);
            }
        }
        
        public static string DeselectAll {
            get {
                return ResourceManager.GetString("DeselectAll", resourceCulture);
            }
        }
        
        public static string FinishBt {
            get {
                return ResourceManager.GetString("FinishBt", resourceCulture);
            }
        }
        
        public static string FinishFailureTabHeadline {
            get {
                return ResourceManager.GetString("FinishFailureTabHeadline", resourceCulture);
            }
        }
        
        public static string FinishFailureTabLabel {
            get {
                return ResourceManager.GetString("FinishFailureTabLabel", resourceCulture);
            }
        }
        
        public static string FinishSuccessTabHeadline {
            get {
                return ResourceManager.GetString("FinishSuccessTabHeadline", resourceCulture);
            }
        }
        
        public static string FinishSuccessTabLabel {
            get {
                return ResourceManager.GetString("FinishSuccessTabLabel", resourceCulture);
            }
        }
        
        public static string IIS_appPool {
            get {
                return ResourceManager.GetString("IIS_appPool", resourceCulture);
            }
        }
        
        public static string IIS_installIis {
            get {
                return ResourceManager.GetString("IIS_installIis", resourceCulture);
            }
        }
        
        public static string IIS_physicalPath {
            get {
                return ResourceManager.GetString("IIS_physicalPath", resourceCulture);
            }
        }
        
        public static string IIS_virtualPath {
            get {
                return ResourceManager.GetString("IIS_virtualPath", resourceCulture);
            }
        }
        
        public static string IIS_VirtualPathTooltip {
            get {
                return ResourceManager.GetString("IIS_VirtualPathTooltip", resourceCulture);
            }
        }
        
        public static string IISTabHeadline {
            get {
                return ResourceManager.GetString("IISTabHeadline", resourceCulture);
            }
        }
        
        public static string Install_installHint {
            get {
                return ResourceManager.GetString("Install_installHint", resourceCulture);
            }
        }
        
        public static string InstallBt {
            get {
                return ResourceManager.GetString("InstallBt", resourceCulture);
            }
        }
        
        public static string InstallTabHeadline {
            get {
                return ResourceManager.GetString("InstallTabHeadline", resourceCulture);
            }
        }
        
        public static string Licence_addinsLbl {
            get {
                return ResourceManager.GetString("Licence_addinsLbl", resourceCulture);
            }
        }
        
        public static string Licence_customerIdLbl {
            get {
                return ResourceManager.GetString("Licence_customerIdLbl", resourceCulture);
            }
        }
        
        public static string Licence_licenceIdLbl {
            get {
                return ResourceManager.GetString("Licence_licenceIdLbl", resourceCulture);
            }
        }
        
        public static string Licence_retrievingLabel {
            get {
                return ResourceManager.GetString("Licence_retrievingLabel", resourceCulture);
            }
        }
        
        public static string Licence_retrievingResErr {
            get {
                return ResourceManager.GetString("Licence_retrievingResErr", resourceCulture);
            }
        }
        
        public static string Licence_retrievingResNew {
            get {
                return ResourceManager.GetString("Licence_retrievingResNew", resourceCulture);
            }
        }
        
        public static string Licence_retrievingResOld {
            get {
                return ResourceManager.GetString("Licence_retrievingResOld", resourceCulture);
            }
        }
        
        public static string Licence_retryLabel {
            get {
                return ResourceManager.GetString("Licence_retryLabel", resourceCulture);
            }
        }
        
        public static string Licence_validLenLbl {
            get {
                return ResourceManager.GetString("Licence_validLenLbl", resourceCulture);
            }
        }
        
        public static string Licence_validToInvalidLbl {
            get {
                return ResourceManager.GetString("Licence_validToInvalidLbl", resourceCulture);
            }
        }
        
        public static string Licence_validToLbl {
            get {
                return ResourceManager.GetString("Licence_validToLbl", resourceCulture);
            }
        }
        
        public static string LicenceTabHeadline {
            get {
                return ResourceManager.GetString("LicenceTabHeadline", resourceCulture);
            }
        }
        
        public static string NextBt {
            get {
                return ResourceManager.GetString("NextBt", resourceCulture);
            }
        }
        
        public static string PathTabHeadline {
            get {
                return ResourceManager.GetString("PathTabHeadline", resourceCulture);
            }
        }
        
        public static string ReportsTabHeadline {
            get {
                return ResourceManager.GetString("ReportsTabHeadline", resourceCulture);
            }
        }
        
        public static string Rpt_datasource {
            get {
                return ResourceManager.GetString("Rpt_datasource", resourceCulture);
            }
        }
        
        public static string Rpt_datasourcesPath {
            get {
                return ResourceManager.GetString("Rpt_datasourcesPath", resourceCulture);
            }
        }
        
        public static string Rpt_DataSourcesPathTooltip {
            get {
                return ResourceManager.GetString("Rpt_DataSourcesPathTooltip", resourceCulture);
            }
        }
        
        public static string Rpt_installReports {
            get {
                return ResourceManager.GetString("Rpt_installReports", resourceCulture);
            }
        }
        
        public static string Rpt_reportList {
            get {
                return ResourceManager.GetString("Rpt_reportList", resourceCulture);
            }
        }
        
        public static string Rpt_serverUrl {
            get {
                return ResourceManager.GetString("Rpt_serverUrl", resourceCulture);
            }
        }
        
        public static string SelectAll {
            get {
                return ResourceManager.GetString("SelectAll", resourceCulture);
            }
        }
        
        public static string ServersTabHeadline {
            get {
                return ResourceManager.GetString("ServersTabHeadline", resourceCulture);
            }
        }
        
        public static string ServiceLocalPath {
            get {
                return ResourceManager.GetString("ServiceLocalPath", resourceCulture);
            }
        }
        
        public static string ServiceName {
            get {
                return ResourceManager.GetString("ServiceName", resourceCulture);
            }
        }
        
        public static string ServiceTabHeadline {
            get {
                return ResourceManager.GetString("ServiceTabHeadline", resourceCulture);
            }
        }
        
        public static string Srv_certName {
            get {
                return ResourceManager.GetString("Srv_certName", resourceCulture);
            }
        }
        
        public static string Srv_srvLocation {
            get {
                return ResourceManager.GetString("Srv_srvLocation", resourceCulture);
            }
        }
        
        public static string Srv_srvName {
            get {
                return ResourceManager.GetString("Srv_srvName", resourceCulture);
            }
        }
        
        public static string Start_welcome_lbl {
            get {
                return ResourceManager.GetString("Start_welcome_lbl", resourceCulture);
            }
        }
        
        public static string StartTabHeadline {
            get {
                return ResourceManager.GetString("StartTabHeadline", resourceCulture);
            }
        }
        
        public static string TestingConnection {
            get {
                return ResourceManager.GetString("TestingConnection", resourceCulture);
            }
        }
        
        public static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
        
        public static string VCRedistrWarning {
            get {
                return ResourceManager.GetString("VCRedistrWarning", resourceCulture);
            }
        }
        
        public static string WinAcc_accname {
            get {
                return ResourceManager.GetString("WinAcc_accname", resourceCulture);
            }
        }
        
        public static string WinAcc_pwd {
            get {
                return ResourceManager.GetString("WinAcc_pwd", resourceCulture);
            }
        }
        
        public static string WinAcc_repeatPwd {
            get {
                return ResourceManager.GetString("WinAcc_repeatPwd", resourceCulture);
            }
        }
        
        public static string WinAcc_usrgrp {
            get {
                return ResourceManager.GetString("WinAcc_usrgrp", resourceCulture);
            }
        }
    }
}
