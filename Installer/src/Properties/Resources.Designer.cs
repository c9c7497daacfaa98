namespace Installer.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Installer.Properties.Resources", typeof(Resources).Assembly);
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
        
        public static string AppID {
            get {
                return ResourceManager.GetString("AppID", resourceCulture);
            }
        }
        
        public static string CertificateValidity {
            get {
                return ResourceManager.GetString("CertificateValidity", resourceCulture);
            }
        }
        
        public static string ClientFileName {
            get {
                return ResourceManager.GetString("ClientFileName", resourceCulture);
            }
        }
        
        public static string ClientFolder {
            get {
                return ResourceManager.GetString("ClientFolder", resourceCulture);
            }
        }
        
        public static string DataSourcesFolder {
            get {
                return ResourceManager.GetString("DataSourcesFolder", resourceCulture);
            }
        }
        
        public static string DBBackupsFolder {
            get {
                return ResourceManager.GetString("DBBackupsFolder", resourceCulture);
            }
        }
        
        public static string IISAppFolder {
            get {
                return ResourceManager.GetString("IISAppFolder", resourceCulture);
            }
        }
        
        public static string IPPort {
            get {
                return ResourceManager.GetString("IPPort", resourceCulture);
            }
        }
        
        public static string ReporstServerFolder {
            get {
                return ResourceManager.GetString("ReporstServerFolder", resourceCulture);
            }
        }
        
        public static string ReportsFolder {
            get {
                return ResourceManager.GetString("ReportsFolder", resourceCulture);
            }
        }
        
        public static string ReportXmlSchema {
            get {
                return ResourceManager.GetString("ReportXmlSchema", resourceCulture);
            }
        }
        
        public static string ServiceAppConfConnectStringName {
            get {
                return ResourceManager.GetString("ServiceAppConfConnectStringName", resourceCulture);
            }
        }
        
        public static string ServiceFileName {
            get {
                return ResourceManager.GetString("ServiceFileName", resourceCulture);
            }
        }
        
        public static string ServiceFolder {
            get {
                return ResourceManager.GetString("ServiceFolder", resourceCulture);
            }
        }
        
        public static string SqlClient {
            get {
                return ResourceManager.GetString("SqlClient", resourceCulture);
            }
        }
        
        public static string SqlClientPasswordLength {
            get {
                return ResourceManager.GetString("SqlClientPasswordLength", resourceCulture);
            }
        }
    }
}
