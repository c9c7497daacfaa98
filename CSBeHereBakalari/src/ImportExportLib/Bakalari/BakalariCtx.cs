/*
 * Exposes the add-in settings as bindable properties backed by dbctx's global key-value tables
 * under BakalariAddin.* keys. Getters read through dbctx on every access. Setters write the value,
 * then raise a property change notification. Several getters substitute defaults for null values.
 * ConnectionDataValid is the check both jobs make before any HTTP call.
 */
using JalnoTro;
using Lantavex.Base;

namespace ImportExportLib.Bakalari
{
    public class BakalariCtx : VMBase
    {
        /// <summary>
        /// Every getter and setter uses this single context; the class never disposes it, and the
        /// jobs that create it do.
        /// </summary>
        public CsbehereDbContext dbctx { get; }

        public BakalariCtx(CsbehereDbContext adbctx) => dbctx = adbctx;

        public string APIURL { get => dbctx.globalstring["BakalariAddin.APIURL"]; set { dbctx.globalstring["BakalariAddin.APIURL"] = value; RaisePropertyChanged(nameof(APIURL)); } }
        public string APIUser { get => dbctx.globalstring["BakalariAddin.APIUser"]; set { dbctx.globalstring["BakalariAddin.APIUser"] = value; RaisePropertyChanged(nameof(APIUser)); } }
        public string APIPassword { get => dbctx.globalstring["BakalariAddin.APIPassword"]; set { dbctx.globalstring["BakalariAddin.APIPassword"] = value; RaisePropertyChanged(nameof(APIPassword)); } }
        /// <summary>
        /// Team settings have no default. LoadPeople dereferences the pupils and teachers teams, so
        /// they must be set before a download, while AmbiguousTeam is read with ?. and may stay
        /// unset.
        /// </summary>
        public team PupilsTeam { get => dbctx.globalteam["BakalariAddin.Pupils"]; set { dbctx.globalteam["BakalariAddin.Pupils"] = value; RaisePropertyChanged(nameof(PupilsTeam)); } }
        public team TeachersTeam { get => dbctx.globalteam["BakalariAddin.Teachers"]; set { dbctx.globalteam["BakalariAddin.Teachers"]=value; RaisePropertyChanged(nameof(TeachersTeam)); } }
        public team AmbiguousTeam { get => dbctx.globalteam["BakalariAddin.Ambiguous"]; set { dbctx.globalteam["BakalariAddin.Ambiguous"]=value; RaisePropertyChanged(nameof(AmbiguousTeam)); } }
        /// <summary>
        /// Unset gives 1. The export window reaches this many days back from now; e.g. 3 covers the
        /// last 72 hours.
        /// </summary>
        public int DaysToExport { get => dbctx.globalint["BakalariAddin.DaysToExport"] ?? 1; set { dbctx.globalint["BakalariAddin.DaysToExport"]=value; RaisePropertyChanged(nameof(DaysToExport)); } }
        public persongroup ObligatoryButEmptyPersonGroup { get => dbctx.globalpersongroup["BakalariAddin.ObligatoryButEmptyPersonGroup"]; set { dbctx.globalpersongroup["BakalariAddin.ObligatoryButEmptyPersonGroup"]=value; RaisePropertyChanged(nameof(ObligatoryButEmptyPersonGroup)); } }
        /// <summary>
        /// Stored as a nullable int cast to and from the enum; unset gives SignumDecimal.
        /// </summary>
        public ChipImportFormat KeyTechId { get => (ChipImportFormat?)(dbctx.globalint["BakalariAddin.KeyTechId"]) ?? ChipImportFormat.SignumDecimal; set { dbctx.globalint["BakalariAddin.KeyTechId"] = (int?)value; RaisePropertyChanged(nameof(KeyTechId)); } }
        public bool DoImportKeys { get => dbctx.globalbit["BakalariAddin.DoImportKeys"] ?? true; set { dbctx.globalbit["BakalariAddin.DoImportKeys"] = value; RaisePropertyChanged(nameof(DoImportKeys)); } }
        /// <summary>
        /// A missing value gives "MIVEZO_KARTA" as the extra field that holds the chip.
        /// </summary>
        public string FieldWithChip { get => dbctx.globalstring["BakalariAddin.FieldWithChip"] ?? "MIVEZO_KARTA"; set { dbctx.globalstring["BakalariAddin.FieldWithChip"]=value; RaisePropertyChanged(nameof(FieldWithChip)); } }
        /// <summary>
        /// False by default, so exported IDs lose their leading type letter, which becomes the
        /// type.
        /// </summary>
        public bool ExportIdsInclusiveFirstChar { get => dbctx.globalbit["BakalariAddin.ExportIdsInclusiveFirstChar"] ?? false; set {dbctx.globalbit["BakalariAddin.ExportIdsInclusiveFirstChar"] = value; RaisePropertyChanged(nameof(ExportIdsInclusiveFirstChar)); } }
        /// <summary>
        /// The download job passes DiscardedTeam to LoadPeople only when this is true.
        /// </summary>
        public bool DiscardPeople { get => dbctx.globalbit["BakalariAddin.DiscardPeople"] ?? false; set { dbctx.globalbit["BakalariAddin.DiscardPeople"] = value; RaisePropertyChanged(nameof(DiscardPeople)); } }
        public team DiscardedTeam { get => dbctx.globalteam["BakalariAddin.DiscardedTeam"]; set { dbctx.globalteam["BakalariAddin.DiscardedTeam"] = value; RaisePropertyChanged(nameof(DiscardedTeam)); } }

        /// <summary>
        /// All three values must be non-empty; their content is not otherwise checked.
        /// </summary>
        public bool ConnectionDataValid() => string.IsNullOrEmpty(APIURL) is false && string.IsNullOrEmpty(APIUser) is false && string.IsNullOrEmpty(APIPassword) is false;
    }
}
