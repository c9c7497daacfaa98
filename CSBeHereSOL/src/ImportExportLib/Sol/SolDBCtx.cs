/*
 * Exposes the SOL add-in settings as typed properties over the global key-value tables of a
 * database context, and each property reads and writes one fixed "SolAddin." key. The aliases
 * above name the indexer type that each global table is cast to, one per stored value type. Reads
 * and writes go straight through those indexers, and this class never saves the context itself.
 */
using MilaLio;
using StringIndexer = JalnoTro.CsbehereDbContext.indexeranc<JalnoTro.globalstring, string, string>;
using BitIndexer = JalnoTro.CsbehereDbContext.indexeranc<JalnoTro.globalbit, string, bool?>;
using TeamIndexer = JalnoTro.CsbehereDbContext.indexeranc<JalnoTro.globalteam, string, JalnoTro.team>;
using IntIndexer = JalnoTro.CsbehereDbContext.indexerancstruct<JalnoTro.globalint, string, int>;
using PersongroupIndexer = JalnoTro.CsbehereDbContext.indexeranc<JalnoTro.globalpersongroup, string, JalnoTro.persongroup>;

namespace ImportExportLib.Sol
{
    public class SolDBCtx
    {
        /// <summary>
        /// This is the context the caller passes in. Both jobs create it in a using block, so this
        /// wrapper must not be used after the job ends.
        /// </summary>
        public JalnoTro.CsbehereDbContext dbctx { get; }

        public SolDBCtx(JalnoTro.CsbehereDbContext adbctx)
        {
            dbctx = adbctx;
        }

        /// <summary>
        /// The connection settings are plain string entries, and no default is applied here when a
        /// key is unset.
        /// </summary>
        public string APIURL { get => ((StringIndexer)dbctx.globalstring)["SolAddin.APIURL"]; set => ((StringIndexer)dbctx.globalstring)["SolAddin.APIURL"] = value; }
        public string APIUser { get => ((StringIndexer)dbctx.globalstring)["SolAddin.APIUser"]; set => ((StringIndexer)dbctx.globalstring)["SolAddin.APIUser"] = value; }
        public string APIPassword { get => ((StringIndexer)dbctx.globalstring)["SolAddin.APIPassword"]; set => ((StringIndexer)dbctx.globalstring)["SolAddin.APIPassword"] = value; }

        /// <summary>
        /// The import switches are nullable bits. An unset (null) bit reads as true, so each of
        /// these four options is on until false is stored.
        /// </summary>
        public bool ImportName { get => ((BitIndexer)dbctx.globalbit)["SolAddin.ImportName"] ?? true; set => ((BitIndexer)dbctx.globalbit)["SolAddin.ImportName"] = value; }
        public bool ImportCourse { get => ((BitIndexer)dbctx.globalbit)["SolAddin.ImportCourse"] ?? true; set => ((BitIndexer)dbctx.globalbit)["SolAddin.ImportCourse"] = value; }
        public bool ImportChip { get => ((BitIndexer)dbctx.globalbit)["SolAddin.ImportChip"] ?? true; set => ((BitIndexer)dbctx.globalbit)["SolAddin.ImportChip"] = value; }
        public bool ImportPresenceOnly { get => ((BitIndexer)dbctx.globalbit)["SolAddin.ImportPresenceOnly"] ?? true; set => ((BitIndexer)dbctx.globalbit)["SolAddin.ImportPresenceOnly"] = value; }

        public JalnoTro.team PupilsTeam { get => ((TeamIndexer)dbctx.globalteam)["SolAddin.Pupils"]; set => ((TeamIndexer)dbctx.globalteam)["SolAddin.Pupils"] = value; }
        public JalnoTro.team TeachersTeam { get => ((TeamIndexer)dbctx.globalteam)["SolAddin.Teachers"]; set => ((TeamIndexer)dbctx.globalteam)["SolAddin.Teachers"] = value; }
        public JalnoTro.team OthersTeam { get => ((TeamIndexer)dbctx.globalteam)["SolAddin.Others"]; set => ((TeamIndexer)dbctx.globalteam)["SolAddin.Others"] = value; }
        public JalnoTro.team AmbiguousTeam { get => ((TeamIndexer)dbctx.globalteam)["SolAddin.Ambiguous"]; set => ((TeamIndexer)dbctx.globalteam)["SolAddin.Ambiguous"] = value; }

        /// <summary>
        /// An unset value reads as 1. The export job subtracts this from today's date, so 1 means
        /// the export starts yesterday.
        /// </summary>
        public int DaysToExport { get => ((IntIndexer)dbctx.globalint)["SolAddin.DaysToExport"] ?? 1; set => ((IntIndexer)dbctx.globalint)["SolAddin.DaysToExport"] = value; }
        /// <summary>
        /// The enum is stored as its int value, and an unset entry falls back to NumberHex. Any
        /// stored int is cast back unchanged, even one that is not a defined member.
        /// </summary>
        public ChipImportFormat KeyTechId { get => (ChipImportFormat?)((IntIndexer)dbctx.globalint)["SolAddin.KeyTechId"] ?? ChipImportFormat.NumberHex; set => ((IntIndexer)dbctx.globalint)["SolAddin.KeyTechId"] = (int)value; }

        public JalnoTro.persongroup ObligatoryButEmptyPersonGroup { get => ((PersongroupIndexer)dbctx.globalpersongroup)["SolAddin.ObligatoryButEmptyPersonGroup"]; set => ((PersongroupIndexer)dbctx.globalpersongroup)["SolAddin.ObligatoryButEmptyPersonGroup"] = value; }

        /// <summary>
        /// Casting to object makes each null check a reference comparison, which bypasses any ==
        /// overload on team. The result is true only when all four team settings are set.
        /// </summary>
        public bool HasTeams => (object)PupilsTeam != null && (object)TeachersTeam != null && (object)OthersTeam != null && (object)AmbiguousTeam != null;
    }
}
