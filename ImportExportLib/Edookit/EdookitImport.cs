/*
 * Downloads Edookit classes, pupils and staff and turns each record into a person ready for
 * import, with its team, class abbreviation and chip key filled in. Problems with single records
 * become warning strings rather than exceptions. The caller first calls ImportTrid and builds a
 * PkTrida-to-abbreviation map from the result, because ImportZaku needs that map. ImportZaku and
 * ImportPracovniku each fetch their list through Get, set TeamId from the context's team and run
 * SetKeys on every person. Both return all records; filtering on AktivniEvidence is left to the
 * caller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using static ImportExportLib.Import;

namespace ImportExportLib.Edookit
{
    /// <summary>
    /// Reads classes (GET tridy), pupils (GET zaci) and staff (GET pracovnici) from the Edookit API
    /// as JSON arrays and maps them to people for Import.ImportPeople. Pupils get the ID prefix "Z",
    /// staff "P", so the export can tell them apart.
    /// </summary>
    public static class EdookitImport
    {
        public class Trida
        {
            public int PkTrida { get; set; }
            public string Zkratka { get; set; }
        }

        /// <summary>
        /// The public Czech-named properties are filled from the JSON. The JsonIgnore members form
        /// the IPerson side and are derived or set after download. Keys starts as an empty array,
        /// so a person without a usable card still has a non-null key list.
        /// </summary>
        public abstract class Osoba : IPerson
        {
            public string Jmeno { get; set; }
            public string Prijmeni { get; set; }
            public string Karta { get; set; }
            public bool AktivniEvidence { get; set; }
            [JsonIgnore] public abstract string ID { get; }
            [JsonIgnore] public string FirstName => Jmeno;
            [JsonIgnore] public string LastName => Prijmeni;
            [JsonIgnore] public virtual string Group => null;
            [JsonIgnore] public keyinfo[] Keys { get; set; } = new keyinfo[0];
            [JsonIgnore] public int TeamId { get; set; }
            [JsonIgnore] public bool ForceTeam => false;
            [JsonIgnore] public bool UpdateOnly => false;
        }

        public class Zak : Osoba
        {
            public int PkZak { get; set; }
            public int? PkTrida { get; set; }
            [JsonIgnore] public string Trida { get; set; }
            /// <summary>
            /// For example, PkZak 42 gives "Z42". EdookitExport strips the first character with
            /// Substring(1), so the export sends 42 again.
            /// </summary>
            public override string ID => "Z" + PkZak;
            public override string Group => Trida;
        }

        public class Pracovnik : Osoba
        {
            public int PkPracovnik { get; set; }
            public override string ID => "P" + PkPracovnik;
        }

        /// <summary>
        /// A new HttpClient is created and disposed for each request. GetStringAsync throws on a
        /// non-success status, so a failed download fails the whole import call. The body must be a
        /// JSON array.
        /// </summary>
        private static async Task<List<T>> Get<T>(EdookitCtx ctx, string path)
        {
            using (var http = ctx.CreateHttpClient())
                return JsonConvert.DeserializeObject<List<T>>(await http.GetStringAsync(path));
        }

        /// <summary>
        /// A card that cannot be decoded leaves the person without a key and adds a warning.
        /// </summary>
        private static void SetKeys(EdookitCtx ctx, Osoba o, List<string> varovani)
        {
            try
            {
                // A null Karta is passed on as null. When decoding yields no key, Keys keeps its
                // empty default. The keyinfo records the trimmed card text next to the decoded
                // bytes.
                var key = GetKeyBytes_EmptyAware(o.Karta?.Trim(), ctx.ChipImportFormat);
                if (key != null)
                    o.Keys = new[] { new keyinfo(GetKeyTechId(ctx.ChipImportFormat), key, o.Karta.Trim()) };
            }
            catch
            {
                // This catches any exception from decoding or from building the keyinfo. The
                // person is still returned and imported.
                varovani.Add($"{o.ID} {o.Jmeno} {o.Prijmeni} má přiřazenou nedekódovatelnou kartu {o.Karta}, importován bez karty");
            }
        }

        public static async Task<IEnumerable<Trida>> ImportTrid(EdookitCtx ctx) => await Get<Trida>(ctx, "tridy");

        public static async Task<(IEnumerable<Zak>, IEnumerable<string>)> ImportZaku(EdookitCtx ctx, Dictionary<int, string> trida_map)
        {
            var varovani = new List<string>();
            var zaci = await Get<Zak>(ctx, "zaci");
            foreach (var z in zaci)
            {
                z.TeamId = ctx.StudentsTeam.teamid;
                // There are three cases. With no PkTrida there is no group and no warning. A known
                // PkTrida sets the abbreviation as Group. An unknown one, such as 7 missing from
                // the map, leaves Trida null and adds a warning.
                if (z.PkTrida.HasValue && trida_map.TryGetValue(z.PkTrida.Value, out var zkratka))
                    z.Trida = zkratka;
                else if (z.PkTrida.HasValue)
                    varovani.Add($"Žák {z.ID} {z.Jmeno} {z.Prijmeni} má neznámou třídu {z.PkTrida}, importován bez třídy");
                SetKeys(ctx, z, varovani);
            }
            return (zaci, varovani);
        }

        public static async Task<(IEnumerable<Pracovnik>, IEnumerable<string>)> ImportPracovniku(EdookitCtx ctx)
        {
            var varovani = new List<string>();
            var pracovnici = await Get<Pracovnik>(ctx, "pracovnici");
            foreach (var p in pracovnici)
            {
                p.TeamId = ctx.TeachersTeam.teamid;
                SetKeys(ctx, p, varovani);
            }
            return (pracovnici, varovani);
        }
    }
}
