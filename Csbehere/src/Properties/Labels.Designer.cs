namespace Csbehere.Properties {
    /// <summary>
    ///  A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Labels {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Labels() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Csbehere.Properties.Labels", typeof(Labels).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string _0_DniPrescas {
            get {
                return ResourceManager.GetString("_0_DniPrescas", resourceCulture);
            }
        }
        
        public static string ACTION {
            get {
                return ResourceManager.GetString("ACTION", resourceCulture);
            }
        }
        
        public static string Aktivita {
            get {
                return ResourceManager.GetString("Aktivita", resourceCulture);
            }
        }
        
        public static string AktivitaNepruchodovaOdstranitUZarizeni {
            get {
                return ResourceManager.GetString("AktivitaNepruchodovaOdstranitUZarizeni", resourceCulture);
            }
        }
        
        public static string AktivitaPouzitaUTlacitka {
            get {
                return ResourceManager.GetString("AktivitaPouzitaUTlacitka", resourceCulture);
            }
        }
        
        public static string Aktivity {
            get {
                return ResourceManager.GetString("Aktivity", resourceCulture);
            }
        }
        
        public static string Aktivni {
            get {
                return ResourceManager.GetString("Aktivni", resourceCulture);
            }
        }
        
        public static string AktivniPorty {
            get {
                return ResourceManager.GetString("AktivniPorty", resourceCulture);
            }
        }
        
        public static string AktualizaceNemozna {
            get {
                return ResourceManager.GetString("AktualizaceNemozna", resourceCulture);
            }
        }
        
        public static string Aktualizovat {
            get {
                return ResourceManager.GetString("Aktualizovat", resourceCulture);
            }
        }
        
        public static string AktualniRozvrh {
            get {
                return ResourceManager.GetString("AktualniRozvrh", resourceCulture);
            }
        }
        
        public static string Anonymni {
            get {
                return ResourceManager.GetString("Anonymni", resourceCulture);
            }
        }
        
        public static string APP_Add {
            get {
                return ResourceManager.GetString("APP_Add", resourceCulture);
            }
        }
        
        public static string APP_Choose {
            get {
                return ResourceManager.GetString("APP_Choose", resourceCulture);
            }
        }
        
        public static string APP_Create {
            get {
                return ResourceManager.GetString("APP_Create", resourceCulture);
            }
        }
        
        public static string APP_Extended {
            get {
                return ResourceManager.GetString("APP_Extended", resourceCulture);
            }
        }
        
        public static string APP_Modules {
            get {
                return ResourceManager.GetString("APP_Modules", resourceCulture);
            }
        }
        
        public static string APP_OK {
            get {
                return ResourceManager.GetString("APP_OK", resourceCulture);
            }
        }
        
        public static string APP_Remove {
            get {
                return ResourceManager.GetString("APP_Remove", resourceCulture);
            }
        }
        
        public static string APP_Save {
            get {
                return ResourceManager.GetString("APP_Save", resourceCulture);
            }
        }
        
        public static string APP_Storno {
            get {
                return ResourceManager.GetString("APP_Storno", resourceCulture);
            }
        }
        
        public static string APP_Title {
            get {
                return ResourceManager.GetString("APP_Title", resourceCulture);
            }
        }
        
        public static string AutomatickyNaKonciPracDoby {
            get {
                return ResourceManager.GetString("AutomatickyNaKonciPracDoby", resourceCulture);
            }
        }
        
        public static string AutomatickyPoOdpracovaniSmeny {
            get {
                return ResourceManager.GetString("AutomatickyPoOdpracovaniSmeny", resourceCulture);
            }
        }
        
        public static string AutorizaceZmenPracovniDoby {
            get {
                return ResourceManager.GetString("AutorizaceZmenPracovniDoby", resourceCulture);
            }
        }
        
        public static string AutorizovanoKdy {
            get {
                return ResourceManager.GetString("AutorizovanoKdy", resourceCulture);
            }
        }
        
        public static string AutorizovanoKym {
            get {
                return ResourceManager.GetString("AutorizovanoKym", resourceCulture);
            }
        }
        
        public static string AutorizovanoKym_Jmeno {
            get {
                return ResourceManager.GetString("AutorizovanoKym_Jmeno", resourceCulture);
            }
        }
        
        public static string Autorizovat {
            get {
                return ResourceManager.GetString("Autorizovat", resourceCulture);
            }
        }
        
        public static string AutorizovatVse {
            get {
                return ResourceManager.GetString("AutorizovatVse", resourceCulture);
            }
        }
        
        public static string AutorizovatVybrane {
            get {
                return ResourceManager.GetString("AutorizovatVybrane", resourceCulture);
            }
        }
        
        public static string AutorizujVse {
            get {
                return ResourceManager.GetString("AutorizujVse", resourceCulture);
            }
        }
        
        public static string Barva {
            get {
                return ResourceManager.GetString("Barva", resourceCulture);
            }
        }
        
        public static string BazovaData {
            get {
                return ResourceManager.GetString("BazovaData", resourceCulture);
            }
        }
        
        public static string BezExtC {
            get {
                return ResourceManager.GetString("BezExtC", resourceCulture);
            }
        }
        
        public static string BezKategorie {
            get {
                return ResourceManager.GetString("BezKategorie", resourceCulture);
            }
        }
        
        public static string BezOblasti {
            get {
                return ResourceManager.GetString("BezOblasti", resourceCulture);
            }
        }
        
        public static string BezOsC {
            get {
                return ResourceManager.GetString("BezOsC", resourceCulture);
            }
        }
        
        public static string BlokovePrezence {
            get {
                return ResourceManager.GetString("BlokovePrezence", resourceCulture);
            }
        }
        
        public static string BlokovePrezence_Dovolene {
            get {
                return ResourceManager.GetString("BlokovePrezence_Dovolene", resourceCulture);
            }
        }
        
        public static string BlokovePrezence_Male {
            get {
                return ResourceManager.GetString("BlokovePrezence_Male", resourceCulture);
            }
        }
        
        public static string CALENDAR_Choose {
            get {
                return ResourceManager.GetString("CALENDAR_Choose", resourceCulture);
            }
        }
        
        public static string Cas {
            get {
                return ResourceManager.GetString("Cas", resourceCulture);
            }
        }
        
        public static string CasDo {
            get {
                return ResourceManager.GetString("CasDo", resourceCulture);
            }
        }
        
        public static string CasOd {
            get {
                return ResourceManager.GetString("CasOd", resourceCulture);
            }
        }
        
        public static string Celkem {
            get {
                return ResourceManager.GetString("Celkem", resourceCulture);
            }
        }
        
        public static string Chyba {
            get {
                return ResourceManager.GetString("Chyba", resourceCulture);
            }
        }
        
        public static string ChybaUkladaniDovolenych {
            get {
                return ResourceManager.GetString("ChybaUkladaniDovolenych", resourceCulture);
            }
        }
        
        public static string ChybiHodinuUStravenek {
            get {
                return ResourceManager.GetString("ChybiHodinuUStravenek", resourceCulture);
            }
        }
        
        public static string ChybiPocatecniSaldoPro {
            get {
                return ResourceManager.GetString("ChybiPocatecniSaldoPro", resourceCulture);
            }
        }
        
        public static string ChybiSaldoPro_BezUlozeni {
            get {
                return ResourceManager.GetString("ChybiSaldoPro_BezUlozeni", resourceCulture);
            }
        }
        
        public static string ChybnaDelkaCipuMIVEZO {
            get {
                return ResourceManager.GetString("ChybnaDelkaCipuMIVEZO", resourceCulture);
            }
        }
        
        public static string Cíl {
            get {
                return ResourceManager.GetString("Cíl", resourceCulture);
            }
        }
        
        public static string CílovaOblast {
            get {
                return ResourceManager.GetString("CílovaOblast", resourceCulture);
            }
        }
        
        public static string CilovaZona {
            get {
                return ResourceManager.GetString("CilovaZona", resourceCulture);
            }
        }
        
        public static string Cinnost {
            get {
                return ResourceManager.GetString("Cinnost", resourceCulture);
            }
        }
        
        public static string CipEM {
            get {
                return ResourceManager.GetString("CipEM", resourceCulture);
            }
        }
        
        public static string CipMifare {
            get {
                return ResourceManager.GetString("CipMifare", resourceCulture);
            }
        }
        
        public static string CipRFID_Neznamy {
            get {
                return ResourceManager.GetString("CipRFID_Neznamy", resourceCulture);
            }
        }
        
        public static string CipMIVEZO_Neznamy {
            get {
                return ResourceManager.GetString("CipMIVEZO_Neznamy", resourceCulture);
            }
        }
        
        public static string CisloCipu {
            get {
                return ResourceManager.GetString("CisloCipu", resourceCulture);
            }
        }
        
        public static string CisloMIVEZOCipuNeniCislo {
            get {
                return ResourceManager.GetString("CisloMIVEZOCipuNeniCislo", resourceCulture);
            }
        }
        
        public static string Clenove {
            get {
                return ResourceManager.GetString("Clenove", resourceCulture);
            }
        }
        
        public static string Clenove_Dvojtecka {
            get {
                return ResourceManager.GetString("Clenove_Dvojtecka", resourceCulture);
            }
        }
        
        public static string ClenstviOd {
            get {
                return ResourceManager.GetString("ClenstviOd", resourceCulture);
            }
        }
        
        public static string DraviRaPrihlaseni {
            get {
                return ResourceManager.GetString("DraviRaPrihlaseni", resourceCulture);
            }
        }
        
        public static string DalsiMesic {
            get {
                return ResourceManager.GetString("DalsiMesic", resourceCulture);
            }
        }
        
        public static string DalsiTyden {
            get {
                return ResourceManager.GetString("DalsiTyden", resourceCulture);
            }
        }
        
        public static string DataObsahujiNeautorizovanePrezence {
            get {
                return ResourceManager.GetString("DataObsahujiNeautorizovanePrezence", resourceCulture);
            }
        }
        
        public static string DataUzivatelu_0_ObsahuNeautorizovane_Zobrazit {
            get {
                return ResourceManager.GetString("DataUzivatelu_0_ObsahuNeautorizovane_Zobrazit", resourceCulture);
            }
        }
        
        public static string DATE_Ref {
            get {
                return ResourceManager.GetString("DATE_Ref", resourceCulture);
            }
        }
        
        public static string Datum {
            get {
                return ResourceManager.GetString("Datum", resourceCulture);
            }
        }
        
        public static string DatumCasPruchodu {
            get {
                return ResourceManager.GetString("DatumCasPruchodu", resourceCulture);
            }
        }
        
        public static string DatumCasVytvoreni {
            get {
                return ResourceManager.GetString("DatumCasVytvoreni", resourceCulture);
            }
        }
        
        public static string Datumy {
            get {
                return ResourceManager.GetString("Datumy", resourceCulture);
            }
        }
        
        public static string DebugNastroje {
            get {
                return ResourceManager.GetString("DebugNastroje", resourceCulture);
            }
        }
        
        public static string DefiniceTlacitekWiegand {
            get {
                return ResourceManager.GetString("DefiniceTlacitekWiegand", resourceCulture);
            }
        }
        
        public static string DenniUvazekPravidelny {
            get {
                return ResourceManager.GetString("DenniUvazekPravidelny", resourceCulture);
            }
        }
        
        public static string DleOblasti {
            get {
                return ResourceManager.GetString("DleOblasti", resourceCulture);
            }
        }
        
        public static string DleZarizeni {
            get {
                return ResourceManager.GetString("DleZarizeni", resourceCulture);
            }
        }
        
        public static string Dnes {
            get {
                return ResourceManager.GetString("Dnes", resourceCulture);
            }
        }
        
        public static string Dny {
            get {
                return ResourceManager.GetString("Dny", resourceCulture);
            }
        }
        
        public static string Do_Parametru {
            get {
                return ResourceManager.GetString("Do_Parametru", resourceCulture);
            }
        }
        
        public static string Doba {
            get {
                return ResourceManager.GetString("Doba", resourceCulture);
            }
        }
        
        public static string Dokument0NeniValidniNeulozen {
            get {
                return ResourceManager.GetString("Dokument0NeniValidniNeulozen", resourceCulture);
            }
        }
        
        public static string DoorOpening {
            get {
                return ResourceManager.GetString("DoorOpening", resourceCulture);
            }
        }
        
        public static string Dovolene {
            get {
                return ResourceManager.GetString("Dovolene", resourceCulture);
            }
        }
        
        public static string DruhPristupu {
            get {
                return ResourceManager.GetString("DruhPristupu", resourceCulture);
            }
        }
        
        public static string Druzina {
            get {
                return ResourceManager.GetString("Druzina", resourceCulture);
            }
        }
        
        public static string Duplikovat {
            get {
                return ResourceManager.GetString("Duplikovat", resourceCulture);
            }
        }
        
        public static string Editace {
            get {
                return ResourceManager.GetString("Editace", resourceCulture);
            }
        }
        
        public static string EdookitNastaveni {
            get {
                return ResourceManager.GetString("EdookitNastaveni", resourceCulture);
            }
        }
        
        public static string EduPageNastaveni {
            get {
                return ResourceManager.GetString("EduPageNastaveni", resourceCulture);
            }
        }
        
        public static string EMail {
            get {
                return ResourceManager.GetString("EMail", resourceCulture);
            }
        }
        
        public static string Email0ProUpozorneniNeplatny {
            get {
                return ResourceManager.GetString("Email0ProUpozorneniNeplatny", resourceCulture);
            }
        }
        
        public static string EMailovaUpozorneni {
            get {
                return ResourceManager.GetString("EMailovaUpozorneni", resourceCulture);
            }
        }
        
        public static string ExistujiciKlic {
            get {
                return ResourceManager.GetString("ExistujiciKlic", resourceCulture);
            }
        }
        
        public static string Exportovany {
            get {
                return ResourceManager.GetString("Exportovany", resourceCulture);
            }
        }
        
        public static string ExterniID {
            get {
                return ResourceManager.GetString("ExterniID", resourceCulture);
            }
        }
        
        public static string ExtIDJizPouziva {
            get {
                return ResourceManager.GetString("ExtIDJizPouziva", resourceCulture);
            }
        }
        
        public static string Filtry {
            get {
                return ResourceManager.GetString("Filtry", resourceCulture);
            }
        }
        
        public static string FondPracovniDobyDny {
            get {
                return ResourceManager.GetString("FondPracovniDobyDny", resourceCulture);
            }
        }
        
        public static string FondPracovniDobyHodiny {
            get {
                return ResourceManager.GetString("FondPracovniDobyHodiny", resourceCulture);
            }
        }
        
        public static string FROM {
            get {
                return ResourceManager.GetString("FROM", resourceCulture);
            }
        }
        
        public static string FROM_MAX {
            get {
                return ResourceManager.GetString("FROM_MAX", resourceCulture);
            }
        }
        
        public static string FROM_MIN {
            get {
                return ResourceManager.GetString("FROM_MIN", resourceCulture);
            }
        }
        
        public static string GlobalniNastaveni {
            get {
                return ResourceManager.GetString("GlobalniNastaveni", resourceCulture);
            }
        }
        
        public static string HeslaRuzna {
            get {
                return ResourceManager.GetString("HeslaRuzna", resourceCulture);
            }
        }
        
        public static string Hlavni_Zachovany {
            get {
                return ResourceManager.GetString("Hlavni_Zachovany", resourceCulture);
            }
        }
        
        public static string HlavniExterniID {
            get {
                return ResourceManager.GetString("HlavniExterniID", resourceCulture);
            }
        }
        
        public static string Hodin_LC {
            get {
                return ResourceManager.GetString("Hodin_LC", resourceCulture);
            }
        }
        
        public static string HodinovaSazba {
            get {
                return ResourceManager.GetString("HodinovaSazba", resourceCulture);
            }
        }
        
        public static string HodinPrescas_LC {
            get {
                return ResourceManager.GetString("HodinPrescas_LC", resourceCulture);
            }
        }
        
        public static string HodinyUStravenekMocVysoke {
            get {
                return ResourceManager.GetString("HodinyUStravenekMocVysoke", resourceCulture);
            }
        }
        
        public static string HodinyUStravenekMusiBytKladne {
            get {
                return ResourceManager.GetString("HodinyUStravenekMusiBytKladne", resourceCulture);
            }
        }
        
        public static string Hours {
            get {
                return ResourceManager.GetString("Hours", resourceCulture);
            }
        }
        
        public static string HromadnaZmena {
            get {
                return ResourceManager.GetString("HromadnaZmena", resourceCulture);
            }
        }
        
        public static string HromadnaZmenaOsob {
            get {
                return ResourceManager.GetString("HromadnaZmenaOsob", resourceCulture);
            }
        }
        
        public static string HromadnePDF {
            get {
                return ResourceManager.GetString("HromadnePDF", resourceCulture);
            }
        }
        
        public static string HromadnyEmail {
            get {
                return ResourceManager.GetString("HromadnyEmail", resourceCulture);
            }
        }
        
        public static string HromadnyTisk {
            get {
                return ResourceManager.GetString("HromadnyTisk", resourceCulture);
            }
        }
        
        public static string IDCipu {
            get {
                return ResourceManager.GetString("IDCipu", resourceCulture);
            }
        }
        
        public static string IdentifikacniZarizeni_Singular {
            get {
                return ResourceManager.GetString("IdentifikacniZarizeni_Singular", resourceCulture);
            }
        }
        
        public static string Ikona {
            get {
                return ResourceManager.GetString("Ikona", resourceCulture);
            }
        }
        
        public static string ImportOsobZDBFCSV {
            get {
                return ResourceManager.GetString("ImportOsobZDBFCSV", resourceCulture);
            }
        }
        
        public static string ImportSvatkuPrazdnin {
            get {
                return ResourceManager.GetString("ImportSvatkuPrazdnin", resourceCulture);
            }
        }
        
        public static string InicializaceCteckyFailed {
            get {
                return ResourceManager.GetString("InicializaceCteckyFailed", resourceCulture);
            }
        }
        
        public static string IntegraceSkolaOnline {
            get {
                return ResourceManager.GetString("IntegraceSkolaOnline", resourceCulture);
            }
        }
        
        public static string IntegraceSystemuBakalari {
            get {
                return ResourceManager.GetString("IntegraceSystemuBakalari", resourceCulture);
            }
        }
        
        public static string IntegraceSystemuStravne4 {
            get {
                return ResourceManager.GetString("IntegraceSystemuStravne4", resourceCulture);
            }
        }
        
        public static string IntegraceSystemuStravne5 {
            get {
                return ResourceManager.GetString("IntegraceSystemuStravne5", resourceCulture);
            }
        }
        
        public static string JenPravePritomni {
            get {
                return ResourceManager.GetString("JenPravePritomni", resourceCulture);
            }
        }
        
        public static string JenProhlizeni {
            get {
                return ResourceManager.GetString("JenProhlizeni", resourceCulture);
            }
        }
        
        public static string JenSUvazkem {
            get {
                return ResourceManager.GetString("JenSUvazkem", resourceCulture);
            }
        }
        
        public static string JenVeSmene {
            get {
                return ResourceManager.GetString("JenVeSmene", resourceCulture);
            }
        }
        
        public static string JenVPritomnostiClenaRole {
            get {
                return ResourceManager.GetString("JenVPritomnostiClenaRole", resourceCulture);
            }
        }
        
        public static string JenVybranaZarizeni_Semicolon {
            get {
                return ResourceManager.GetString("JenVybranaZarizeni_Semicolon", resourceCulture);
            }
        }
        
        public static string JenVybrane {
            get {
                return ResourceManager.GetString("JenVybrane", resourceCulture);
            }
        }
        
        public static string JmenoZamestnance {
            get {
                return ResourceManager.GetString("JmenoZamestnance", resourceCulture);
            }
        }
        
        public static string KategorieAktivity {
            get {
                return ResourceManager.GetString("KategorieAktivity", resourceCulture);
            }
        }
        
        public static string Kazdy {
            get {
                return ResourceManager.GetString("Kazdy", resourceCulture);
            }
        }
        
        public static string Kazdy_MalePismeno {
            get {
                return ResourceManager.GetString("Kazdy_MalePismeno", resourceCulture);
            }
        }
        
        public static string KlicBylPouzilAleTedNeni {
            get {
                return ResourceManager.GetString("KlicBylPouzilAleTedNeni", resourceCulture);
            }
        }
        
        public static string KlicNebylPouzit {
            get {
                return ResourceManager.GetString("KlicNebylPouzit", resourceCulture);
            }
        }
        
        public static string KlicVyuziva {
            get {
                return ResourceManager.GetString("KlicVyuziva", resourceCulture);
            }
        }
        
        public static string Konec {
            get {
                return ResourceManager.GetString("Konec", resourceCulture);
            }
        }
        
        public static string KontrolaKlice {
            get {
                return ResourceManager.GetString("KontrolaKlice", resourceCulture);
            }
        }
        
        public static string KontrolaPristupu {
            get {
                return ResourceManager.GetString("KontrolaPristupu", resourceCulture);
            }
        }
        
        public static string Korekce {
            get {
                return ResourceManager.GetString("Korekce", resourceCulture);
            }
        }
        
        public static string KorekceSaldaVMesici {
            get {
                return ResourceManager.GetString("KorekceSaldaVMesici", resourceCulture);
            }
        }
        
        public static string Legenda {
            get {
                return ResourceManager.GetString("Legenda", resourceCulture);
            }
        }
        
        public static string Letos {
            get {
                return ResourceManager.GetString("Letos", resourceCulture);
            }
        }
        
        public static string Lide {
            get {
                return ResourceManager.GetString("Lide", resourceCulture);
            }
        }
        
        public static string Lide_Parametr {
            get {
                return ResourceManager.GetString("Lide_Parametr", resourceCulture);
            }
        }
        
        public static string LOGIN_Login {
            get {
                return ResourceManager.GetString("LOGIN_Login", resourceCulture);
            }
        }
        
        public static string LOGIN_Pass {
            get {
                return ResourceManager.GetString("LOGIN_Pass", resourceCulture);
            }
        }
        
        public static string LOGIN_Title {
            get {
                return ResourceManager.GetString("LOGIN_Title", resourceCulture);
            }
        }
        
        public static string Master {
            get {
                return ResourceManager.GetString("Master", resourceCulture);
            }
        }
        
        public static string MasterRole {
            get {
                return ResourceManager.GetString("MasterRole", resourceCulture);
            }
        }
        
        public static string MasterRolePro {
            get {
                return ResourceManager.GetString("MasterRolePro", resourceCulture);
            }
        }
        
        public static string MelOdpracovat {
            get {
                return ResourceManager.GetString("MelOdpracovat", resourceCulture);
            }
        }
        
        public static string MENU_AddUser {
            get {
                return ResourceManager.GetString("MENU_AddUser", resourceCulture);
            }
        }
        
        public static string MENU_Exit {
            get {
                return ResourceManager.GetString("MENU_Exit", resourceCulture);
            }
        }
        
        public static string MENU_File {
            get {
                return ResourceManager.GetString("MENU_File", resourceCulture);
            }
        }
        
        public static string MENU_Help {
            get {
                return ResourceManager.GetString("MENU_Help", resourceCulture);
            }
        }
        
        public static string Mesic {
            get {
                return ResourceManager.GetString("Mesic", resourceCulture);
            }
        }
        
        public static string MesicNeskoncilUlozitSalda {
            get {
                return ResourceManager.GetString("MesicNeskoncilUlozitSalda", resourceCulture);
            }
        }
        
        public static string MesicniPrehledGraf {
            get {
                return ResourceManager.GetString("MesicniPrehledGraf", resourceCulture);
            }
        }
        
        public static string MesicniPrehledSalda {
            get {
                return ResourceManager.GetString("MesicniPrehledSalda", resourceCulture);
            }
        }
        
        public static string MesicniPrehledTabulka {
            get {
                return ResourceManager.GetString("MesicniPrehledTabulka", resourceCulture);
            }
        }
        
        public static string MesicniSazba {
            get {
                return ResourceManager.GetString("MesicniSazba", resourceCulture);
            }
        }
        
        public static string MezeraDniMezera {
            get {
                return ResourceManager.GetString("MezeraDniMezera", resourceCulture);
            }
        }
        
        public static string MezeraDoMezera {
            get {
                return ResourceManager.GetString("MezeraDoMezera", resourceCulture);
            }
        }
        
        public static string MezeraOdMezera {
            get {
                return ResourceManager.GetString("MezeraOdMezera", resourceCulture);
            }
        }
        
        public static string MinDobaMeziZpravamiHMS {
            get {
                return ResourceManager.GetString("MinDobaMeziZpravamiHMS", resourceCulture);
            }
        }
        
        public static string MinulyMesic {
            get {
                return ResourceManager.GetString("MinulyMesic", resourceCulture);
            }
        }
        
        public static string MinulyRok {
            get {
                return ResourceManager.GetString("MinulyRok", resourceCulture);
            }
        }
        
        public static string MinulyTyden {
            get {
                return ResourceManager.GetString("MinulyTyden", resourceCulture);
            }
        }
        
        public static string MódPřítomnosti {
            get {
                return ResourceManager.GetString("MódPřítomnosti", resourceCulture);
            }
        }
        
        public static string ModulNenalezen {
            get {
                return ResourceManager.GetString("ModulNenalezen", resourceCulture);
            }
        }
        
        public static string Moduly {
            get {
                return ResourceManager.GetString("Moduly", resourceCulture);
            }
        }
        
        public static string Mzda {
            get {
                return ResourceManager.GetString("Mzda", resourceCulture);
            }
        }
        
        public static string Najit {
            get {
                return ResourceManager.GetString("Najit", resourceCulture);
            }
        }
        
        public static string NarokNaStravenkyHodiny {
            get {
                return ResourceManager.GetString("NarokNaStravenkyHodiny", resourceCulture);
            }
        }
        
        public static string NarokNaStravenkyPoHodiny {
            get {
                return ResourceManager.GetString("NarokNaStravenkyPoHodiny", resourceCulture);
            }
        }
        
        public static string NastaveniPocitace {
            get {
                return ResourceManager.GetString("NastaveniPocitace", resourceCulture);
            }
        }
        
        public static string NastavitJakoHlavniExtC {
            get {
                return ResourceManager.GetString("NastavitJakoHlavniExtC", resourceCulture);
            }
        }
        
        public static string Nazev {
            get {
                return ResourceManager.GetString("Nazev", resourceCulture);
            }
        }
        
        public static string NazevCipu {
            get {
                return ResourceManager.GetString("NazevCipu", resourceCulture);
            }
        }
        
        public static string NazevRole {
            get {
                return ResourceManager.GetString("NazevRole", resourceCulture);
            }
        }
        
        public static string NeaktivniPorty {
            get {
                return ResourceManager.GetString("NeaktivniPorty", resourceCulture);
            }
        }
        
        public static string NeautorizovanePodklady {
            get {
                return ResourceManager.GetString("NeautorizovanePodklady", resourceCulture);
            }
        }
        
        public static string NeautorizovanePrezence {
            get {
                return ResourceManager.GetString("NeautorizovanePrezence", resourceCulture);
            }
        }
        
        public static string NektereZmenyNeulozenyZavrit {
            get {
                return ResourceManager.GetString("NektereZmenyNeulozenyZavrit", resourceCulture);
            }
        }
        
        public static string NelzeOdstranitSmazane {
            get {
                return ResourceManager.GetString("NelzeOdstranitSmazane", resourceCulture);
            }
        }
        
        public static string NelzeSmazatOsobuVytvorilDochazku {
            get {
                return ResourceManager.GetString("NelzeSmazatOsobuVytvorilDochazku", resourceCulture);
            }
        }
        
        public static string NelzeSmazatUvazek_MaPruchody {
            get {
                return ResourceManager.GetString("NelzeSmazatUvazek_MaPruchody", resourceCulture);
            }
        }
        
        public static string NelzeSmazatZobrazitDetaily {
            get {
                return ResourceManager.GetString("NelzeSmazatZobrazitDetaily", resourceCulture);
            }
        }
        
        public static string NelzeUlozitDovolenouPrekryv {
            get {
                return ResourceManager.GetString("NelzeUlozitDovolenouPrekryv", resourceCulture);
            }
        }
        
        public static string NeniPravoProMazaniPruchodu {
            get {
                return ResourceManager.GetString("NeniPravoProMazaniPruchodu", resourceCulture);
            }
        }
        
        public static string NeniVybranaRole {
            get {
                return ResourceManager.GetString("NeniVybranaRole", resourceCulture);
            }
        }
        
        public static string NeniVybranaSablona {
            get {
                return ResourceManager.GetString("NeniVybranaSablona", resourceCulture);
            }
        }
        
        public static string NeniVybranaZadnaAkce {
            get {
                return ResourceManager.GetString("NeniVybranaZadnaAkce", resourceCulture);
            }
        }
        
        public static string NeniVybranyTym {
            get {
                return ResourceManager.GetString("NeniVybranyTym", resourceCulture);
            }
        }
        
        public static string NeocekavanaKonfiguraceCtecek {
            get {
                return ResourceManager.GetString("NeocekavanaKonfiguraceCtecek", resourceCulture);
            }
        }
        
        public static string NeomluvenaAbsence_0_Dni {
            get {
                return ResourceManager.GetString("NeomluvenaAbsence_0_Dni", resourceCulture);
            }
        }
        
        public static string NeomluvenaAbsence_0_Hodin {
            get {
                return ResourceManager.GetString("NeomluvenaAbsence_0_Hodin", resourceCulture);
            }
        }
        
        public static string NeplatnySoucetMifare {
            get {
                return ResourceManager.GetString("NeplatnySoucetMifare", resourceCulture);
            }
        }
        
        public static string NeplatnySvgSoubor {
            get {
                return ResourceManager.GetString("NeplatnySvgSoubor", resourceCulture);
            }
        }
        
        public static string NeridiProstredi {
            get {
                return ResourceManager.GetString("NeridiProstredi", resourceCulture);
            }
        }
        
        public static string Nesmazane {
            get {
                return ResourceManager.GetString("Nesmazane", resourceCulture);
            }
        }
        
        public static string NeulozeneZmeny {
            get {
                return ResourceManager.GetString("NeulozeneZmeny", resourceCulture);
            }
        }
        
        public static string NeulozeneZmeny_0 {
            get {
                return ResourceManager.GetString("NeulozeneZmeny_0", resourceCulture);
            }
        }
        
        public static string NezadanaObeHesla {
            get {
                return ResourceManager.GetString("NezadanaObeHesla", resourceCulture);
            }
        }
        
        public static string Nezadano {
            get {
                return ResourceManager.GetString("Nezadano", resourceCulture);
            }
        }
        
        public static string NezadanoHeslo {
            get {
                return ResourceManager.GetString("NezadanoHeslo", resourceCulture);
            }
        }
        
        public static string NezapsaneOfflinePruchody {
            get {
                return ResourceManager.GetString("NezapsaneOfflinePruchody", resourceCulture);
            }
        }
        
        public static string Nezarazeni {
            get {
                return ResourceManager.GetString("Nezarazeni", resourceCulture);
            }
        }
        
        public static string NeznameCipy {
            get {
                return ResourceManager.GetString("NeznameCipy", resourceCulture);
            }
        }
        
        public static string Novy {
            get {
                return ResourceManager.GetString("Novy", resourceCulture);
            }
        }
        
        public static string Obdobi {
            get {
                return ResourceManager.GetString("Obdobi", resourceCulture);
            }
        }
        
        public static string Obdobi_0 {
            get {
                return ResourceManager.GetString("Obdobi_0", resourceCulture);
            }
        }
        
        public static string Oblast {
            get {
                return ResourceManager.GetString("Oblast", resourceCulture);
            }
        }
        
        public static string Oblasti {
            get {
                return ResourceManager.GetString("Oblasti", resourceCulture);
            }
        }
        
        public static string OblastNelzeSmazat_AuthDevice {
            get {
                return ResourceManager.GetString("OblastNelzeSmazat_AuthDevice", resourceCulture);
            }
        }
        
        public static string OblastNelzeSmazat_Pruchody {
            get {
                return ResourceManager.GetString("OblastNelzeSmazat_Pruchody", resourceCulture);
            }
        }
        
        public static string OblastNelzeSmazat_Terminal {
            get {
                return ResourceManager.GetString("OblastNelzeSmazat_Terminal", resourceCulture);
            }
        }
        
        public static string Oblibene {
            get {
                return ResourceManager.GetString("Oblibene", resourceCulture);
            }
        }
        
        public static string OdebratRoli {
            get {
                return ResourceManager.GetString("OdebratRoli", resourceCulture);
            }
        }
        
        public static string Odhlásit {
            get {
                return ResourceManager.GetString("Odhlásit", resourceCulture);
            }
        }
        
        public static string Odpracoval {
            get {
                return ResourceManager.GetString("Odpracoval", resourceCulture);
            }
        }
        
        public static string Odpracoval_0_Dni {
            get {
                return ResourceManager.GetString("Odpracoval_0_Dni", resourceCulture);
            }
        }
        
        public static string Odpracoval_0_Hodin {
            get {
                return ResourceManager.GetString("Odpracoval_0_Hodin", resourceCulture);
            }
        }
        
        public static string Odpracovano_Dni {
            get {
                return ResourceManager.GetString("Odpracovano_Dni", resourceCulture);
            }
        }
        
        public static string Odpracovano_Hodin {
            get {
                return ResourceManager.GetString("Odpracovano_Hodin", resourceCulture);
            }
        }
        
        public static string OdstraneniAktivity {
            get {
                return ResourceManager.GetString("OdstraneniAktivity", resourceCulture);
            }
        }
        
        public static string OdstraneniOblasti {
            get {
                return ResourceManager.GetString("OdstraneniOblasti", resourceCulture);
            }
        }
        
        public static string OdstraneniPruchodu {
            get {
                return ResourceManager.GetString("OdstraneniPruchodu", resourceCulture);
            }
        }
        
        public static string OdstraneniRole {
            get {
                return ResourceManager.GetString("OdstraneniRole", resourceCulture);
            }
        }
        
        public static string OdstraneniSablon {
            get {
                return ResourceManager.GetString("OdstraneniSablon", resourceCulture);
            }
        }
        
        public static string OdstraneniSvatku {
            get {
                return ResourceManager.GetString("OdstraneniSvatku", resourceCulture);
            }
        }
        
        public static string OdstraneniUzivatele {
            get {
                return ResourceManager.GetString("OdstraneniUzivatele", resourceCulture);
            }
        }
        
        public static string OdstraneniZarizeni {
            get {
                return ResourceManager.GetString("OdstraneniZarizeni", resourceCulture);
            }
        }
        
        public static string OdstraneniZony {
            get {
                return ResourceManager.GetString("OdstraneniZony", resourceCulture);
            }
        }
        
        public static string OdstranitZarizeniVcetnePruchodu {
            get {
                return ResourceManager.GetString("OdstranitZarizeniVcetnePruchodu", resourceCulture);
            }
        }
        
        public static string Okresy {
            get {
                return ResourceManager.GetString("Okresy", resourceCulture);
            }
        }
        
        public static string OpravduAutorizovatVseZobrazene {
            get {
                return ResourceManager.GetString("OpravduAutorizovatVseZobrazene", resourceCulture);
            }
        }
        
        public static string OpravduOdstranit_0_ZKategorie_1 {
            get {
                return ResourceManager.GetString("OpravduOdstranit_0_ZKategorie_1", resourceCulture);
            }
        }
        
        public static string OpravduOdstranitOblast_0 {
            get {
                return ResourceManager.GetString("OpravduOdstranitOblast_0", resourceCulture);
            }
        }
        
        public static string OpravduOdstranitPruchody {
            get {
                return ResourceManager.GetString("OpravduOdstranitPruchody", resourceCulture);
            }
        }
        
        public static string OpravduOdstranitRole {
            get {
                return ResourceManager.GetString("OpravduOdstranitRole", resourceCulture);
            }
        }
        
        public static string OpravduOdstranitSablonu {
            get {
                return ResourceManager.GetString("OpravduOdstranitSablonu", resourceCulture);
            }
        }
        
        public static string OpravduOdstranitSvatek {
            get {
                return ResourceManager.GetString("OpravduOdstranitSvatek", resourceCulture);
            }
        }
        
        public static string OpravduOdstranitUzivatele {
            get {
                return ResourceManager.GetString("OpravduOdstranitUzivatele", resourceCulture);
            }
        }
        
        public static string OpravduPotvrditBlokovouPrezenci {
            get {
                return ResourceManager.GetString("OpravduPotvrditBlokovouPrezenci", resourceCulture);
            }
        }
        
        public static string OpravduPotvrditPrezenciOdDo {
            get {
                return ResourceManager.GetString("OpravduPotvrditPrezenciOdDo", resourceCulture);
            }
        }
        
        public static string OpravduPotvrditVsechnyBlokovePrezence {
            get {
                return ResourceManager.GetString("OpravduPotvrditVsechnyBlokovePrezence", resourceCulture);
            }
        }
        
        public static string OpravduPotvrditVsechnyPrezence {
            get {
                return ResourceManager.GetString("OpravduPotvrditVsechnyPrezence", resourceCulture);
            }
        }
        
        public static string OpravduZrusitUlozeniSald {
            get {
                return ResourceManager.GetString("OpravduZrusitUlozeniSald", resourceCulture);
            }
        }
        
        public static string OpravneniDvojtecka {
            get {
                return ResourceManager.GetString("OpravneniDvojtecka", resourceCulture);
            }
        }
        
        public static string OsCislo {
            get {
                return ResourceManager.GetString("OsCislo", resourceCulture);
            }
        }
        
        public static string OsCislo0JizPouziva1 {
            get {
                return ResourceManager.GetString("OsCislo0JizPouziva1", resourceCulture);
            }
        }
        
        public static string Osoba {
            get {
                return ResourceManager.GetString("Osoba", resourceCulture);
            }
        }
        
        public static string OsobaJeVSeznamuSmazatVcetneOdkazu {
            get {
                return ResourceManager.GetString("OsobaJeVSeznamuSmazatVcetneOdkazu", resourceCulture);
            }
        }
        
        public static string Osobni {
            get {
                return ResourceManager.GetString("Osobni", resourceCulture);
            }
        }
        
        public static string OsobniCislo {
            get {
                return ResourceManager.GetString("OsobniCislo", resourceCulture);
            }
        }
        
        public static string OsobniUdaje {
            get {
                return ResourceManager.GetString("OsobniUdaje", resourceCulture);
            }
        }
        
        public static string Osoby {
            get {
                return ResourceManager.GetString("Osoby", resourceCulture);
            }
        }
        
        public static string Parametr {
            get {
                return ResourceManager.GetString("Parametr", resourceCulture);
            }
        }
        
        public static string PipneteKod {
            get {
                return ResourceManager.GetString("PipneteKod", resourceCulture);
            }
        }
        
        public static string PlanovaneAkce {
            get {
                return ResourceManager.GetString("PlanovaneAkce", resourceCulture);
            }
        }
        
        public static string PlnyPrisstup {
            get {
                return ResourceManager.GetString("PlnyPrisstup", resourceCulture);
            }
        }
        
        public static string Pocet {
            get {
                return ResourceManager.GetString("Pocet", resourceCulture);
            }
        }
        
        public static string PocetDni {
            get {
                return ResourceManager.GetString("PocetDni", resourceCulture);
            }
        }
        
        public static string PocetDni_UC {
            get {
                return ResourceManager.GetString("PocetDni_UC", resourceCulture);
            }
        }
        
        public static string PocetOblasti {
            get {
                return ResourceManager.GetString("PocetOblasti", resourceCulture);
            }
        }
        
        public static string PocetUvazku {
            get {
                return ResourceManager.GetString("PocetUvazku", resourceCulture);
            }
        }
        
        public static string PocetVet {
            get {
                return ResourceManager.GetString("PocetVet", resourceCulture);
            }
        }
        
        public static string PodkladyKeMzdam {
            get {
                return ResourceManager.GetString("PodkladyKeMzdam", resourceCulture);
            }
        }
        
        public static string PokrocilyRozvrh {
            get {
                return ResourceManager.GetString("PokrocilyRozvrh", resourceCulture);
            }
        }
        
        public static string Pole0JePovinne {
            get {
                return ResourceManager.GetString("Pole0JePovinne", resourceCulture);
            }
        }
        
        public static string PomociDaDSeradlePodlePriority {
            get {
                return ResourceManager.GetString("PomociDaDSeradlePodlePriority", resourceCulture);
            }
        }
        
        public static string PoradiVMobApp {
            get {
                return ResourceManager.GetString("PoradiVMobApp", resourceCulture);
            }
        }
        
        public static string PotvrditVsechnyPrezence {
            get {
                return ResourceManager.GetString("PotvrditVsechnyPrezence", resourceCulture);
            }
        }
        
        public static string Potvrzeni {
            get {
                return ResourceManager.GetString("Potvrzeni", resourceCulture);
            }
        }
        
        public static string PotvrzeniAutorizace {
            get {
                return ResourceManager.GetString("PotvrzeniAutorizace", resourceCulture);
            }
        }
        
        public static string PotvrzeniOdstraneni {
            get {
                return ResourceManager.GetString("PotvrzeniOdstraneni", resourceCulture);
            }
        }
        
        public static string PotvrzeniZmenyPracDoby {
            get {
                return ResourceManager.GetString("PotvrzeniZmenyPracDoby", resourceCulture);
            }
        }
        
        public static string PouzitiAktivityVPruchodech {
            get {
                return ResourceManager.GetString("PouzitiAktivityVPruchodech", resourceCulture);
            }
        }
        
        public static string PouzitiPro {
            get {
                return ResourceManager.GetString("PouzitiPro", resourceCulture);
            }
        }
        
        public static string PouzitiPruchody {
            get {
                return ResourceManager.GetString("PouzitiPruchody", resourceCulture);
            }
        }
        
        public static string PovolenéAktivity {
            get {
                return ResourceManager.GetString("PovolenéAktivity", resourceCulture);
            }
        }
        
        public static string Povoleno {
            get {
                return ResourceManager.GetString("Povoleno", resourceCulture);
            }
        }
        
        public static string Pozdrav {
            get {
                return ResourceManager.GetString("Pozdrav", resourceCulture);
            }
        }
        
        public static string Poznamka {
            get {
                return ResourceManager.GetString("Poznamka", resourceCulture);
            }
        }
        
        public static string Pozor {
            get {
                return ResourceManager.GetString("Pozor", resourceCulture);
            }
        }
        
        public static string Pracovnik {
            get {
                return ResourceManager.GetString("Pracovnik", resourceCulture);
            }
        }
        
        public static string Prava {
            get {
                return ResourceManager.GetString("Prava", resourceCulture);
            }
        }
        
        public static string PravePritomni {
            get {
                return ResourceManager.GetString("PravePritomni", resourceCulture);
            }
        }
        
        public static string Predloha {
            get {
                return ResourceManager.GetString("Predloha", resourceCulture);
            }
        }
        
        public static string PredpisyZmenOblastiAktivit {
            get {
                return ResourceManager.GetString("PredpisyZmenOblastiAktivit", resourceCulture);
            }
        }
        
        public static string Predvolby {
            get {
                return ResourceManager.GetString("Predvolby", resourceCulture);
            }
        }
        
        public static string PrehledClenu {
            get {
                return ResourceManager.GetString("PrehledClenu", resourceCulture);
            }
        }
        
        public static string PrehledPristupu {
            get {
                return ResourceManager.GetString("PrehledPristupu", resourceCulture);
            }
        }
        
        public static string Prehledy {
            get {
                return ResourceManager.GetString("Prehledy", resourceCulture);
            }
        }
        
        public static string PrehledyDvojtecka {
            get {
                return ResourceManager.GetString("PrehledyDvojtecka", resourceCulture);
            }
        }
        
        public static string Prescas_PocetDni {
            get {
                return ResourceManager.GetString("Prescas_PocetDni", resourceCulture);
            }
        }
        
        public static string PresenceMode_NotWorkingAlwaysReportingDaysNoRounding {
            get {
                return ResourceManager.GetString("PresenceMode_NotWorkingAlwaysReportingDaysNoRounding", resourceCulture);
            }
        }
        
        public static string PresenceMode_NotWorkingAlwaysReportingDaysStdRounding {
            get {
                return ResourceManager.GetString("PresenceMode_NotWorkingAlwaysReportingDaysStdRounding", resourceCulture);
            }
        }
        
        public static string PresenceMode_NotWorkingAlwaysReportingNoDaysNoRounding {
            get {
                return ResourceManager.GetString("PresenceMode_NotWorkingAlwaysReportingNoDaysNoRounding", resourceCulture);
            }
        }
        
        public static string PresenceMode_NotWorkingAlwaysReportingNoDaysStdRounding {
            get {
                return ResourceManager.GetString("PresenceMode_NotWorkingAlwaysReportingNoDaysStdRounding", resourceCulture);
            }
        }
        
        public static string PresenceMode_NotWorkingNoRounding {
            get {
                return ResourceManager.GetString("PresenceMode_NotWorkingNoRounding", resourceCulture);
            }
        }
        
        public static string PresenceMode_NotWorkingOnlyUsedReportingDaysNoRounding {
            get {
                return ResourceManager.GetString("PresenceMode_NotWorkingOnlyUsedReportingDaysNoRounding", resourceCulture);
            }
        }
        
        public static string PresenceMode_NotWorkingOnlyUsedReportingDaysStdRounding {
            get {
                return ResourceManager.GetString("PresenceMode_NotWorkingOnlyUsedReportingDaysStdRounding", resourceCulture);
            }
        }
        
        public static string PresenceMode_NotWorkingOnlyUsedReportingNoDaysNoRounding {
            get {
                return ResourceManager.GetString("PresenceMode_NotWorkingOnlyUsedReportingNoDaysNoRounding", resourceCulture);
            }
        }
        
        public static string PresenceMode_NotWorkingOnlyUsedReportingNoDaysStdRounding {
            get {
                return ResourceManager.GetString("PresenceMode_NotWorkingOnlyUsedReportingNoDaysStdRounding", resourceCulture);
            }
        }
        
        public static string PresenceMode_NotWorkingStdRounding {
            get {
                return ResourceManager.GetString("PresenceMode_NotWorkingStdRounding", resourceCulture);
            }
        }
        
        public static string PresenceMode_Working {
            get {
                return ResourceManager.GetString("PresenceMode_Working", resourceCulture);
            }
        }
        
        public static string Prezence {
            get {
                return ResourceManager.GetString("Prezence", resourceCulture);
            }
        }
        
        public static string Prezence_Parametr {
            get {
                return ResourceManager.GetString("Prezence_Parametr", resourceCulture);
            }
        }
        
        public static string PridatRoli {
            get {
                return ResourceManager.GetString("PridatRoli", resourceCulture);
            }
        }
        
        public static string PrihlaseniDoSystemu {
            get {
                return ResourceManager.GetString("PrihlaseniDoSystemu", resourceCulture);
            }
        }
        
        public static string PrijatNeocekavanyKod {
            get {
                return ResourceManager.GetString("PrijatNeocekavanyKod", resourceCulture);
            }
        }
        
        public static string PrilisVysokeCisloMIVEZOCipu {
            get {
                return ResourceManager.GetString("PrilisVysokeCisloMIVEZOCipu", resourceCulture);
            }
        }
        
        public static string Priorita {
            get {
                return ResourceManager.GetString("Priorita", resourceCulture);
            }
        }
        
        public static string PriPozdnimPrichodu {
            get {
                return ResourceManager.GetString("PriPozdnimPrichodu", resourceCulture);
            }
        }
        
        public static string PriPruchoduZarizenim {
            get {
                return ResourceManager.GetString("PriPruchoduZarizenim", resourceCulture);
            }
        }
        
        public static string PrirazenOd {
            get {
                return ResourceManager.GetString("PrirazenOd", resourceCulture);
            }
        }
        
        public static string Přístup {
            get {
                return ResourceManager.GetString("Přístup", resourceCulture);
            }
        }
        
        public static string PristupKPrvkum {
            get {
                return ResourceManager.GetString("PristupKPrvkum", resourceCulture);
            }
        }
        
        public static string PristupoveKlice {
            get {
                return ResourceManager.GetString("PristupoveKlice", resourceCulture);
            }
        }
        
        public static string PristupPovolen {
            get {
                return ResourceManager.GetString("PristupPovolen", resourceCulture);
            }
        }
        
        public static string PritomenOd {
            get {
                return ResourceManager.GetString("PritomenOd", resourceCulture);
            }
        }
        
        public static string PritomneOsoby {
            get {
                return ResourceManager.GetString("PritomneOsoby", resourceCulture);
            }
        }
        
        public static string Propsat {
            get {
                return ResourceManager.GetString("Propsat", resourceCulture);
            }
        }
        
        public static string Prostredi {
            get {
                return ResourceManager.GetString("Prostredi", resourceCulture);
            }
        }
        
        public static string ProvazaneRole {
            get {
                return ResourceManager.GetString("ProvazaneRole", resourceCulture);
            }
        }
        
        public static string Provoz {
            get {
                return ResourceManager.GetString("Provoz", resourceCulture);
            }
        }
        
        public static string Pruchod {
            get {
                return ResourceManager.GetString("Pruchod", resourceCulture);
            }
        }
        
        public static string PruchodPovolen {
            get {
                return ResourceManager.GetString("PruchodPovolen", resourceCulture);
            }
        }
        
        public static string PruchodPovolenTemtoOsobam_0 {
            get {
                return ResourceManager.GetString("PruchodPovolenTemtoOsobam_0", resourceCulture);
            }
        }
        
        public static string Pruchody {
            get {
                return ResourceManager.GetString("Pruchody", resourceCulture);
            }
        }
        
        public static string Pruchody_Male {
            get {
                return ResourceManager.GetString("Pruchody_Male", resourceCulture);
            }
        }
        
        public static string PrvekNenalezen {
            get {
                return ResourceManager.GetString("PrvekNenalezen", resourceCulture);
            }
        }
        
        public static string Puvod {
            get {
                return ResourceManager.GetString("Puvod", resourceCulture);
            }
        }
        
        public static string RefDatumProPokrocilyRozvrh {
            get {
                return ResourceManager.GetString("RefDatumProPokrocilyRozvrh", resourceCulture);
            }
        }
        
        public static string RidiciJednotka {
            get {
                return ResourceManager.GetString("RidiciJednotka", resourceCulture);
            }
        }
        
        public static string ŘídícíJednotka {
            get {
                return ResourceManager.GetString("ŘídícíJednotka", resourceCulture);
            }
        }
        
        public static string RidiciJednotky {
            get {
                return ResourceManager.GetString("RidiciJednotky", resourceCulture);
            }
        }
        
        public static string RizeniPristupuKProstredi {
            get {
                return ResourceManager.GetString("RizeniPristupuKProstredi", resourceCulture);
            }
        }
        
        public static string Role_Plural {
            get {
                return ResourceManager.GetString("Role_Plural", resourceCulture);
            }
        }
        
        public static string Role_Singular {
            get {
                return ResourceManager.GetString("Role_Singular", resourceCulture);
            }
        }
        
        public static string Role_Singular_Dvojtecka {
            get {
                return ResourceManager.GetString("Role_Singular_Dvojtecka", resourceCulture);
            }
        }
        
        public static string RoleJeUOsoby {
            get {
                return ResourceManager.GetString("RoleJeUOsoby", resourceCulture);
            }
        }
        
        public static string RoleJeUSkupiny {
            get {
                return ResourceManager.GetString("RoleJeUSkupiny", resourceCulture);
            }
        }
        
        public static string RoleJeUTymu {
            get {
                return ResourceManager.GetString("RoleJeUTymu", resourceCulture);
            }
        }
        
        public static string RoleNebylaOdebrana {
            get {
                return ResourceManager.GetString("RoleNebylaOdebrana", resourceCulture);
            }
        }
        
        public static string RoleNebylaZapsana {
            get {
                return ResourceManager.GetString("RoleNebylaZapsana", resourceCulture);
            }
        }
        
        public static string RoleProAktivituVZarizeni {
            get {
                return ResourceManager.GetString("RoleProAktivituVZarizeni", resourceCulture);
            }
        }
        
        public static string Rozdil {
            get {
                return ResourceManager.GetString("Rozdil", resourceCulture);
            }
        }
        
        public static string RozdilSaldoVMesici {
            get {
                return ResourceManager.GetString("RozdilSaldoVMesici", resourceCulture);
            }
        }
        
        public static string Rozestup {
            get {
                return ResourceManager.GetString("Rozestup", resourceCulture);
            }
        }
        
        public static string Rozvrh {
            get {
                return ResourceManager.GetString("Rozvrh", resourceCulture);
            }
        }
        
        public static string RozvrhySmen {
            get {
                return ResourceManager.GetString("RozvrhySmen", resourceCulture);
            }
        }
        
        public static string SablonaMaPrirazeneUvazky {
            get {
                return ResourceManager.GetString("SablonaMaPrirazeneUvazky", resourceCulture);
            }
        }
        
        public static string SablonaUvazku {
            get {
                return ResourceManager.GetString("SablonaUvazku", resourceCulture);
            }
        }
        
        public static string SablonyUvazku {
            get {
                return ResourceManager.GetString("SablonyUvazku", resourceCulture);
            }
        }
        
        public static string SaldaNenalezena {
            get {
                return ResourceManager.GetString("SaldaNenalezena", resourceCulture);
            }
        }
        
        public static string Saldo_DoNasledujicihoMesice {
            get {
                return ResourceManager.GetString("Saldo_DoNasledujicihoMesice", resourceCulture);
            }
        }
        
        public static string Saldo_Ulozeno {
            get {
                return ResourceManager.GetString("Saldo_Ulozeno", resourceCulture);
            }
        }
        
        public static string Saldo_ZMinMesice {
            get {
                return ResourceManager.GetString("Saldo_ZMinMesice", resourceCulture);
            }
        }
        
        public static string SaldoDoNasledujicihoMesice {
            get {
                return ResourceManager.GetString("SaldoDoNasledujicihoMesice", resourceCulture);
            }
        }
        
        public static string SaldoZMinulehoMesice {
            get {
                return ResourceManager.GetString("SaldoZMinulehoMesice", resourceCulture);
            }
        }
        
        public static string SHIFT {
            get {
                return ResourceManager.GetString("SHIFT", resourceCulture);
            }
        }
        
        public static string SHIFT_ADD_Existing {
            get {
                return ResourceManager.GetString("SHIFT_ADD_Existing", resourceCulture);
            }
        }
        
        public static string SHIFT_Friday {
            get {
                return ResourceManager.GetString("SHIFT_Friday", resourceCulture);
            }
        }
        
        public static string SHIFT_Monday {
            get {
                return ResourceManager.GetString("SHIFT_Monday", resourceCulture);
            }
        }
        
        public static string SHIFT_PLAN_Name {
            get {
                return ResourceManager.GetString("SHIFT_PLAN_Name", resourceCulture);
            }
        }
        
        public static string SHIFT_Saturday {
            get {
                return ResourceManager.GetString("SHIFT_Saturday", resourceCulture);
            }
        }
        
        public static string SHIFT_SHIFTGROUPING_Name {
            get {
                return ResourceManager.GetString("SHIFT_SHIFTGROUPING_Name", resourceCulture);
            }
        }
        
        public static string SHIFT_Shiftmode {
            get {
                return ResourceManager.GetString("SHIFT_Shiftmode", resourceCulture);
            }
        }
        
        public static string SHIFT_Sunday {
            get {
                return ResourceManager.GetString("SHIFT_Sunday", resourceCulture);
            }
        }
        
        public static string SHIFT_Thuesday {
            get {
                return ResourceManager.GetString("SHIFT_Thuesday", resourceCulture);
            }
        }
        
        public static string SHIFT_Thursday {
            get {
                return ResourceManager.GetString("SHIFT_Thursday", resourceCulture);
            }
        }
        
        public static string SHIFT_Wednesday {
            get {
                return ResourceManager.GetString("SHIFT_Wednesday", resourceCulture);
            }
        }
        
        public static string SHIFT_WORK_Day {
            get {
                return ResourceManager.GetString("SHIFT_WORK_Day", resourceCulture);
            }
        }
        
        public static string SHIFTS_Available {
            get {
                return ResourceManager.GetString("SHIFTS_Available", resourceCulture);
            }
        }
        
        public static string SHIFTS_Selected {
            get {
                return ResourceManager.GetString("SHIFTS_Selected", resourceCulture);
            }
        }
        
        public static string Skupina {
            get {
                return ResourceManager.GetString("Skupina", resourceCulture);
            }
        }
        
        public static string SkupinaZarizeni {
            get {
                return ResourceManager.GetString("SkupinaZarizeni", resourceCulture);
            }
        }
        
        public static string SkupinyZarizeni {
            get {
                return ResourceManager.GetString("SkupinyZarizeni", resourceCulture);
            }
        }
        
        public static string SkupinyZarizeniSAktivitou {
            get {
                return ResourceManager.GetString("SkupinyZarizeniSAktivitou", resourceCulture);
            }
        }
        
        public static string SlouceniOsob {
            get {
                return ResourceManager.GetString("SlouceniOsob", resourceCulture);
            }
        }
        
        public static string Sloucit {
            get {
                return ResourceManager.GetString("Sloucit", resourceCulture);
            }
        }
        
        public static string SloupceKTisku {
            get {
                return ResourceManager.GetString("SloupceKTisku", resourceCulture);
            }
        }
        
        public static string SmazanaPrezence {
            get {
                return ResourceManager.GetString("SmazanaPrezence", resourceCulture);
            }
        }
        
        public static string Smazane {
            get {
                return ResourceManager.GetString("Smazane", resourceCulture);
            }
        }
        
        public static string SmazaniSelhalo {
            get {
                return ResourceManager.GetString("SmazaniSelhalo", resourceCulture);
            }
        }
        
        public static string Smazany {
            get {
                return ResourceManager.GetString("Smazany", resourceCulture);
            }
        }
        
        public static string SmazanyPruchod {
            get {
                return ResourceManager.GetString("SmazanyPruchod", resourceCulture);
            }
        }
        
        public static string Smazat {
            get {
                return ResourceManager.GetString("Smazat", resourceCulture);
            }
        }
        
        public static string SmazatZarizeniVcetneOdkazu {
            get {
                return ResourceManager.GetString("SmazatZarizeniVcetneOdkazu", resourceCulture);
            }
        }
        
        public static string SmenovePlany {
            get {
                return ResourceManager.GetString("SmenovePlany", resourceCulture);
            }
        }
        
        public static string SouborySVGAVsechnySoubory {
            get {
                return ResourceManager.GetString("SouborySVGAVsechnySoubory", resourceCulture);
            }
        }
        
        public static string SpoctenaZadanaSaldaNeulozena_Opustit {
            get {
                return ResourceManager.GetString("SpoctenaZadanaSaldaNeulozena_Opustit", resourceCulture);
            }
        }
        
        public static string SpravaTerminalu {
            get {
                return ResourceManager.GetString("SpravaTerminalu", resourceCulture);
            }
        }
        
        public static string StandardniAktivity {
            get {
                return ResourceManager.GetString("StandardniAktivity", resourceCulture);
            }
        }
        
        public static string StolniCtecka {
            get {
                return ResourceManager.GetString("StolniCtecka", resourceCulture);
            }
        }
        
        public static string Stravenky {
            get {
                return ResourceManager.GetString("Stravenky", resourceCulture);
            }
        }
        
        public static string Stravenky_UC {
            get {
                return ResourceManager.GetString("Stravenky_UC", resourceCulture);
            }
        }
        
        public static string Stravenky_Zkratka {
            get {
                return ResourceManager.GetString("Stravenky_Zkratka", resourceCulture);
            }
        }
        
        public static string Svatky {
            get {
                return ResourceManager.GetString("Svatky", resourceCulture);
            }
        }
        
        public static string Svatky_Male {
            get {
                return ResourceManager.GetString("Svatky_Male", resourceCulture);
            }
        }
        
        public static string SWPristup {
            get {
                return ResourceManager.GetString("SWPristup", resourceCulture);
            }
        }
        
        public static string SWPristupMobApp {
            get {
                return ResourceManager.GetString("SWPristupMobApp", resourceCulture);
            }
        }
        
        public static string SWPristupNastenka {
            get {
                return ResourceManager.GetString("SWPristupNastenka", resourceCulture);
            }
        }
        
        public static string SWPristupSOtevrenimDveri {
            get {
                return ResourceManager.GetString("SWPristupSOtevrenimDveri", resourceCulture);
            }
        }
        
        public static string SWPristupWWW {
            get {
                return ResourceManager.GetString("SWPristupWWW", resourceCulture);
            }
        }
        
        public static string TAB_BUTTON_AddUser {
            get {
                return ResourceManager.GetString("TAB_BUTTON_AddUser", resourceCulture);
            }
        }
        
        public static string TAB_DAY_View {
            get {
                return ResourceManager.GetString("TAB_DAY_View", resourceCulture);
            }
        }
        
        public static string TAB_MONTH_View {
            get {
                return ResourceManager.GetString("TAB_MONTH_View", resourceCulture);
            }
        }
        
        public static string TAB_YEAR_View {
            get {
                return ResourceManager.GetString("TAB_YEAR_View", resourceCulture);
            }
        }
        
        public static string Technologie {
            get {
                return ResourceManager.GetString("Technologie", resourceCulture);
            }
        }
        
        public static string TentoLoginSePouziva {
            get {
                return ResourceManager.GetString("TentoLoginSePouziva", resourceCulture);
            }
        }
        
        public static string TentoMesic {
            get {
                return ResourceManager.GetString("TentoMesic", resourceCulture);
            }
        }
        
        public static string TentoTyden {
            get {
                return ResourceManager.GetString("TentoTyden", resourceCulture);
            }
        }
        
        public static string Terminaly {
            get {
                return ResourceManager.GetString("Terminaly", resourceCulture);
            }
        }
        
        public static string Tisk {
            get {
                return ResourceManager.GetString("Tisk", resourceCulture);
            }
        }
        
        public static string TiskPoTridach {
            get {
                return ResourceManager.GetString("TiskPoTridach", resourceCulture);
            }
        }
        
        public static string TlacitkaTerminalu {
            get {
                return ResourceManager.GetString("TlacitkaTerminalu", resourceCulture);
            }
        }
        
        public static string TO {
            get {
                return ResourceManager.GetString("TO", resourceCulture);
            }
        }
        
        public static string TO_MAX {
            get {
                return ResourceManager.GetString("TO_MAX", resourceCulture);
            }
        }
        
        public static string TO_MIN {
            get {
                return ResourceManager.GetString("TO_MIN", resourceCulture);
            }
        }
        
        public static string TransformaceTrid {
            get {
                return ResourceManager.GetString("TransformaceTrid", resourceCulture);
            }
        }
        
        public static string Tyden {
            get {
                return ResourceManager.GetString("Tyden", resourceCulture);
            }
        }
        
        public static string TydenniRozvrh {
            get {
                return ResourceManager.GetString("TydenniRozvrh", resourceCulture);
            }
        }
        
        public static string TydenniRozvrhy {
            get {
                return ResourceManager.GetString("TydenniRozvrhy", resourceCulture);
            }
        }
        
        public static string TydenniUvazek {
            get {
                return ResourceManager.GetString("TydenniUvazek", resourceCulture);
            }
        }
        
        public static string Typ {
            get {
                return ResourceManager.GetString("Typ", resourceCulture);
            }
        }
        
        public static string TypKlice {
            get {
                return ResourceManager.GetString("TypKlice", resourceCulture);
            }
        }
        
        public static string TypZaokrouhleni {
            get {
                return ResourceManager.GetString("TypZaokrouhleni", resourceCulture);
            }
        }
        
        public static string UdrzbaDatabaze {
            get {
                return ResourceManager.GetString("UdrzbaDatabaze", resourceCulture);
            }
        }
        
        public static string UdrzbaRidicichJednotek {
            get {
                return ResourceManager.GetString("UdrzbaRidicichJednotek", resourceCulture);
            }
        }
        
        public static string UkoncitAplikaci {
            get {
                return ResourceManager.GetString("UkoncitAplikaci", resourceCulture);
            }
        }
        
        public static string UlozitANovy {
            get {
                return ResourceManager.GetString("UlozitANovy", resourceCulture);
            }
        }
        
        public static string UlozitAZavrit {
            get {
                return ResourceManager.GetString("UlozitAZavrit", resourceCulture);
            }
        }
        
        public static string UlozitFiltr {
            get {
                return ResourceManager.GetString("UlozitFiltr", resourceCulture);
            }
        }
        
        public static string UlozitNastaveni {
            get {
                return ResourceManager.GetString("UlozitNastaveni", resourceCulture);
            }
        }
        
        public static string UlozitSalda {
            get {
                return ResourceManager.GetString("UlozitSalda", resourceCulture);
            }
        }
        
        public static string UlozitSpoctenaZadanaSalda {
            get {
                return ResourceManager.GetString("UlozitSpoctenaZadanaSalda", resourceCulture);
            }
        }
        
        public static string UlozitZmeny {
            get {
                return ResourceManager.GetString("UlozitZmeny", resourceCulture);
            }
        }
        
        public static string UpozorneniPriPruchodech {
            get {
                return ResourceManager.GetString("UpozorneniPriPruchodech", resourceCulture);
            }
        }
        
        public static string UpravaDochazky {
            get {
                return ResourceManager.GetString("UpravaDochazky", resourceCulture);
            }
        }
        
        public static string UpravaDovolene {
            get {
                return ResourceManager.GetString("UpravaDovolene", resourceCulture);
            }
        }
        
        public static string Upravit {
            get {
                return ResourceManager.GetString("Upravit", resourceCulture);
            }
        }
        
        public static string UpravyPracovniDoby {
            get {
                return ResourceManager.GetString("UpravyPracovniDoby", resourceCulture);
            }
        }
        
        public static string UpravyVlastniDochazky {
            get {
                return ResourceManager.GetString("UpravyVlastniDochazky", resourceCulture);
            }
        }
        
        public static string Urcuje {
            get {
                return ResourceManager.GetString("Urcuje", resourceCulture);
            }
        }
        
        public static string USER_GROUP_Basic {
            get {
                return ResourceManager.GetString("USER_GROUP_Basic", resourceCulture);
            }
        }
        
        public static string USER_GROUP_Login {
            get {
                return ResourceManager.GetString("USER_GROUP_Login", resourceCulture);
            }
        }
        
        public static string USER_GROUP_Other {
            get {
                return ResourceManager.GetString("USER_GROUP_Other", resourceCulture);
            }
        }
        
        public static string USER_GROUP_Work {
            get {
                return ResourceManager.GetString("USER_GROUP_Work", resourceCulture);
            }
        }
        
        public static string USER_KeyAdd {
            get {
                return ResourceManager.GetString("USER_KeyAdd", resourceCulture);
            }
        }
        
        public static string USER_KeyChange {
            get {
                return ResourceManager.GetString("USER_KeyChange", resourceCulture);
            }
        }
        
        public static string USER_KeyInput {
            get {
                return ResourceManager.GetString("USER_KeyInput", resourceCulture);
            }
        }
        
        public static string USER_KeyNamePH {
            get {
                return ResourceManager.GetString("USER_KeyNamePH", resourceCulture);
            }
        }
        
        public static string USER_Keys {
            get {
                return ResourceManager.GetString("USER_Keys", resourceCulture);
            }
        }
        
        public static string USER_KeyValuePH {
            get {
                return ResourceManager.GetString("USER_KeyValuePH", resourceCulture);
            }
        }
        
        public static string USER_Lastname {
            get {
                return ResourceManager.GetString("USER_Lastname", resourceCulture);
            }
        }
        
        public static string USER_Name {
            get {
                return ResourceManager.GetString("USER_Name", resourceCulture);
            }
        }
        
        public static string USER_Overtimes {
            get {
                return ResourceManager.GetString("USER_Overtimes", resourceCulture);
            }
        }
        
        public static string USER_Registration {
            get {
                return ResourceManager.GetString("USER_Registration", resourceCulture);
            }
        }
        
        public static string USER_Roundings {
            get {
                return ResourceManager.GetString("USER_Roundings", resourceCulture);
            }
        }
        
        public static string USER_Roundings_selection {
            get {
                return ResourceManager.GetString("USER_Roundings_selection", resourceCulture);
            }
        }
        
        public static string USER_Shift {
            get {
                return ResourceManager.GetString("USER_Shift", resourceCulture);
            }
        }
        
        public static string USER_Shift_selection {
            get {
                return ResourceManager.GetString("USER_Shift_selection", resourceCulture);
            }
        }
        
        public static string USER_Shiftplan {
            get {
                return ResourceManager.GetString("USER_Shiftplan", resourceCulture);
            }
        }
        
        public static string Uspesne {
            get {
                return ResourceManager.GetString("Uspesne", resourceCulture);
            }
        }
        
        public static string UvazekNebylZapsanNebotExistuje {
            get {
                return ResourceManager.GetString("UvazekNebylZapsanNebotExistuje", resourceCulture);
            }
        }
        
        public static string Uvazky {
            get {
                return ResourceManager.GetString("Uvazky", resourceCulture);
            }
        }
        
        public static string Uzivatel {
            get {
                return ResourceManager.GetString("Uzivatel", resourceCulture);
            }
        }
        
        public static string UzivatelDvojtecka {
            get {
                return ResourceManager.GetString("UzivatelDvojtecka", resourceCulture);
            }
        }
        
        public static string UzivatelMaDochazkuSmazat {
            get {
                return ResourceManager.GetString("UzivatelMaDochazkuSmazat", resourceCulture);
            }
        }
        
        public static string UzivatelNemaAktivity {
            get {
                return ResourceManager.GetString("UzivatelNemaAktivity", resourceCulture);
            }
        }
        
        public static string UzivatelNemaModuly {
            get {
                return ResourceManager.GetString("UzivatelNemaModuly", resourceCulture);
            }
        }
        
        public static string UzivatelOtevrelDvereSmazat {
            get {
                return ResourceManager.GetString("UzivatelOtevrelDvereSmazat", resourceCulture);
            }
        }
        
        public static string UzivatelskaNastaveni {
            get {
                return ResourceManager.GetString("UzivatelskaNastaveni", resourceCulture);
            }
        }
        
        public static string VarovaniNeniHlavniIKdyzJsouVedlejsi {
            get {
                return ResourceManager.GetString("VarovaniNeniHlavniIKdyzJsouVedlejsi", resourceCulture);
            }
        }
        
        public static string VazneOdstranitAktivitu {
            get {
                return ResourceManager.GetString("VazneOdstranitAktivitu", resourceCulture);
            }
        }
        
        public static string VazneOdstranitZarizeni_0 {
            get {
                return ResourceManager.GetString("VazneOdstranitZarizeni_0", resourceCulture);
            }
        }
        
        public static string VazneOdstranitZonuy {
            get {
                return ResourceManager.GetString("VazneOdstranitZonuy", resourceCulture);
            }
        }
        
        public static string VDanemPokrocilemRozvrhu {
            get {
                return ResourceManager.GetString("VDanemPokrocilemRozvrhu", resourceCulture);
            }
        }
        
        public static string VDanemTydennimRozvrhu {
            get {
                return ResourceManager.GetString("VDanemTydennimRozvrhu", resourceCulture);
            }
        }
        
        public static string Vedouci {
            get {
                return ResourceManager.GetString("Vedouci", resourceCulture);
            }
        }
        
        public static string ViditelneOsoby {
            get {
                return ResourceManager.GetString("ViditelneOsoby", resourceCulture);
            }
        }
        
        public static string MIVEZOCloudNastaveni {
            get {
                return ResourceManager.GetString("MIVEZOCloudNastaveni", resourceCulture);
            }
        }
        
        public static string Vlozit {
            get {
                return ResourceManager.GetString("Vlozit", resourceCulture);
            }
        }
        
        public static string Vse {
            get {
                return ResourceManager.GetString("Vse", resourceCulture);
            }
        }
        
        public static string Vsechny {
            get {
                return ResourceManager.GetString("Vsechny", resourceCulture);
            }
        }
        
        public static string VsechnyZmenyAutorizovany {
            get {
                return ResourceManager.GetString("VsechnyZmenyAutorizovany", resourceCulture);
            }
        }
        
        public static string Vsichni {
            get {
                return ResourceManager.GetString("Vsichni", resourceCulture);
            }
        }
        
        public static string VyberAktivity {
            get {
                return ResourceManager.GetString("VyberAktivity", resourceCulture);
            }
        }
        
        public static string VybranaCinnost {
            get {
                return ResourceManager.GetString("VybranaCinnost", resourceCulture);
            }
        }
        
        public static string VybraneOsoby {
            get {
                return ResourceManager.GetString("VybraneOsoby", resourceCulture);
            }
        }
        
        public static string VybranePrvky {
            get {
                return ResourceManager.GetString("VybranePrvky", resourceCulture);
            }
        }
        
        public static string Vybranych {
            get {
                return ResourceManager.GetString("Vybranych", resourceCulture);
            }
        }
        
        public static string Vybrat {
            get {
                return ResourceManager.GetString("Vybrat", resourceCulture);
            }
        }
        
        public static string VycetSmen {
            get {
                return ResourceManager.GetString("VycetSmen", resourceCulture);
            }
        }
        
        public static string VychoziRazeniDleTypuUvazku {
            get {
                return ResourceManager.GetString("VychoziRazeniDleTypuUvazku", resourceCulture);
            }
        }
        
        public static string Vyhodnoceni {
            get {
                return ResourceManager.GetString("Vyhodnoceni", resourceCulture);
            }
        }
        
        public static string VykazovatJenVPevnemRozvrhu {
            get {
                return ResourceManager.GetString("VykazovatJenVPevnemRozvrhu", resourceCulture);
            }
        }
        
        public static string VykazPrace {
            get {
                return ResourceManager.GetString("VykazPrace", resourceCulture);
            }
        }
        
        public static string VykazPraceFirma {
            get {
                return ResourceManager.GetString("VykazPraceFirma", resourceCulture);
            }
        }
        
        public static string VykazPraceKumulativni {
            get {
                return ResourceManager.GetString("VykazPraceKumulativni", resourceCulture);
            }
        }
        
        public static string VytvorenaPrezence {
            get {
                return ResourceManager.GetString("VytvorenaPrezence", resourceCulture);
            }
        }
        
        public static string VytvorenoKdy {
            get {
                return ResourceManager.GetString("VytvorenoKdy", resourceCulture);
            }
        }
        
        public static string VytvorenoKym_Jmeno {
            get {
                return ResourceManager.GetString("VytvorenoKym_Jmeno", resourceCulture);
            }
        }
        
        public static string VytvorenoKym_Login {
            get {
                return ResourceManager.GetString("VytvorenoKym_Login", resourceCulture);
            }
        }
        
        public static string VzdaleneOtvirani {
            get {
                return ResourceManager.GetString("VzdaleneOtvirani", resourceCulture);
            }
        }
        
        public static string Zacatek {
            get {
                return ResourceManager.GetString("Zacatek", resourceCulture);
            }
        }
        
        public static string ZadejteLogin {
            get {
                return ResourceManager.GetString("ZadejteLogin", resourceCulture);
            }
        }
        
        public static string ZadejteModPritomnosti {
            get {
                return ResourceManager.GetString("ZadejteModPritomnosti", resourceCulture);
            }
        }
        
        public static string ZadejtePokrocilyRozvrhMista {
            get {
                return ResourceManager.GetString("ZadejtePokrocilyRozvrhMista", resourceCulture);
            }
        }
        
        public static string ZadejtePokrocilyRozvrhTlacitka {
            get {
                return ResourceManager.GetString("ZadejtePokrocilyRozvrhTlacitka", resourceCulture);
            }
        }
        
        public static string ZadejtePokrocilyRozvrhZarizeni {
            get {
                return ResourceManager.GetString("ZadejtePokrocilyRozvrhZarizeni", resourceCulture);
            }
        }
        
        public static string ZadejtePoradiVMobApp {
            get {
                return ResourceManager.GetString("ZadejtePoradiVMobApp", resourceCulture);
            }
        }
        
        public static string ZadejteTydenniRozvrhMista {
            get {
                return ResourceManager.GetString("ZadejteTydenniRozvrhMista", resourceCulture);
            }
        }
        
        public static string ZadejteTydenniRozvrhTlacitko {
            get {
                return ResourceManager.GetString("ZadejteTydenniRozvrhTlacitko", resourceCulture);
            }
        }
        
        public static string ZadejteTydenniRozvrhZarizeni {
            get {
                return ResourceManager.GetString("ZadejteTydenniRozvrhZarizeni", resourceCulture);
            }
        }
        
        public static string ZadnaCtecka {
            get {
                return ResourceManager.GetString("ZadnaCtecka", resourceCulture);
            }
        }
        
        public static string ZadnaNeautorizovanaPrezence {
            get {
                return ResourceManager.GetString("ZadnaNeautorizovanaPrezence", resourceCulture);
            }
        }
        
        public static string ZadneSaldo {
            get {
                return ResourceManager.GetString("ZadneSaldo", resourceCulture);
            }
        }
        
        public static string ZadneZaznamy {
            get {
                return ResourceManager.GetString("ZadneZaznamy", resourceCulture);
            }
        }
        
        public static string ZadnyPristup {
            get {
                return ResourceManager.GetString("ZadnyPristup", resourceCulture);
            }
        }
        
        public static string ZadnySeriovyPort {
            get {
                return ResourceManager.GetString("ZadnySeriovyPort", resourceCulture);
            }
        }
        
        public static string ZahoditZmeny {
            get {
                return ResourceManager.GetString("ZahoditZmeny", resourceCulture);
            }
        }
        
        public static string ZaokrouhlovaniSmen {
            get {
                return ResourceManager.GetString("ZaokrouhlovaniSmen", resourceCulture);
            }
        }
        
        public static string ZapsatUvazek {
            get {
                return ResourceManager.GetString("ZapsatUvazek", resourceCulture);
            }
        }
        
        public static string Zarizeni {
            get {
                return ResourceManager.GetString("Zarizeni", resourceCulture);
            }
        }
        
        public static string ZarizenimNikdoNeprojde {
            get {
                return ResourceManager.GetString("ZarizenimNikdoNeprojde", resourceCulture);
            }
        }
        
        public static string ZarizeniSAktivitou {
            get {
                return ResourceManager.GetString("ZarizeniSAktivitou", resourceCulture);
            }
        }
        
        public static string ZaznamNenalezen {
            get {
                return ResourceManager.GetString("ZaznamNenalezen", resourceCulture);
            }
        }
        
        public static string ZmenaHesla {
            get {
                return ResourceManager.GetString("ZmenaHesla", resourceCulture);
            }
        }
        
        public static string ZmenaPrezence {
            get {
                return ResourceManager.GetString("ZmenaPrezence", resourceCulture);
            }
        }
        
        public static string Zmeneno_Kdy {
            get {
                return ResourceManager.GetString("Zmeneno_Kdy", resourceCulture);
            }
        }
        
        public static string ZmenenoKym_Jmeno {
            get {
                return ResourceManager.GetString("ZmenenoKym_Jmeno", resourceCulture);
            }
        }
        
        public static string ZmenenoKym_Login {
            get {
                return ResourceManager.GetString("ZmenenoKym_Login", resourceCulture);
            }
        }
        
        public static string ZmenitKategorii {
            get {
                return ResourceManager.GetString("ZmenitKategorii", resourceCulture);
            }
        }
        
        public static string ZmenitTridu {
            get {
                return ResourceManager.GetString("ZmenitTridu", resourceCulture);
            }
        }
        
        public static string ZmenyBazovychDat {
            get {
                return ResourceManager.GetString("ZmenyBazovychDat", resourceCulture);
            }
        }
        
        public static string ZmenyDochazky {
            get {
                return ResourceManager.GetString("ZmenyDochazky", resourceCulture);
            }
        }
        
        public static string ZmenyDovolenych {
            get {
                return ResourceManager.GetString("ZmenyDovolenych", resourceCulture);
            }
        }
        
        public static string ZmenyPracovniDoby {
            get {
                return ResourceManager.GetString("ZmenyPracovniDoby", resourceCulture);
            }
        }
        
        public static string ZMobilniAplikace {
            get {
                return ResourceManager.GetString("ZMobilniAplikace", resourceCulture);
            }
        }
        
        public static string ZNastenky {
            get {
                return ResourceManager.GetString("ZNastenky", resourceCulture);
            }
        }
        
        public static string Zobrazeni {
            get {
                return ResourceManager.GetString("Zobrazeni", resourceCulture);
            }
        }
        
        public static string ZobrazeniClenu {
            get {
                return ResourceManager.GetString("ZobrazeniClenu", resourceCulture);
            }
        }
        
        public static string Zobrazit {
            get {
                return ResourceManager.GetString("Zobrazit", resourceCulture);
            }
        }
        
        public static string ZobrazitVMobAppVPoradi {
            get {
                return ResourceManager.GetString("ZobrazitVMobAppVPoradi", resourceCulture);
            }
        }
        
        public static string Zóna {
            get {
                return ResourceManager.GetString("Zóna", resourceCulture);
            }
        }
        
        public static string Zony {
            get {
                return ResourceManager.GetString("Zony", resourceCulture);
            }
        }
        
        public static string ZrusitUlozeni {
            get {
                return ResourceManager.GetString("ZrusitUlozeni", resourceCulture);
            }
        }
        
        public static string ZWeboveStranky {
            get {
                return ResourceManager.GetString("ZWeboveStranky", resourceCulture);
            }
        }
    }
}
