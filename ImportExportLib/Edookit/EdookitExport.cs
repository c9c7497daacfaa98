using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using JalnoTro;
using Newtonsoft.Json;

namespace ImportExportLib.Edookit
{
    /// <summary>
    /// Sends not-yet-exported passages of Edookit people (IDs "Z…" and "P…") from the last
    /// DaysToExport days as a JSON array (POST pruchody) and records them as exported.
    /// </summary>
    public static class EdookitExport
    {
        public class Pruchod
        {
            public string Typ { get; set; }
            public string Id { get; set; }
            public string Cas { get; set; }
            public bool Prichod { get; set; }
            public string Snimac { get; set; }
        }

        /// <summary>
        /// Returns null when there is nothing to send. The export is saved only after the API
        /// accepted the passages, so a failed post sends them again next time.
        /// </summary>
        public static async Task<authenticationexport> ExportPruchodu(EdookitCtx edookitctx, int? initedByPersonID)
        {
            using (var ctx = new CsbehereDbContext())
            {
                var auths = PresenceExport.QueryAuthentications(ctx, DateTime.Now.AddDays(-edookitctx.DaysToExport), DateTime.Now)
                    .Where(a => a.PersonID.StartsWith("Z") || a.PersonID.StartsWith("P")).ToList();
                if (!auths.Any())
                    return null;
                var data = auths.Select(a => new Pruchod
                {
                    Typ = a.PersonID.StartsWith("Z") ? "zak" : "pracovnik",
                    Id = a.PersonID.Substring(1),
                    Cas = a.Time.ToString("yyyy-MM-ddTHH:mm:ss"),
                    Prichod = a.IsEntry,
                    Snimac = a.GatewayID
                }).ToList();
                using (var http = edookitctx.CreateHttpClient())
                using (var resp = await http.PostAsync("pruchody", new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json")))
                {
                    if (!resp.IsSuccessStatusCode)
                        throw new ApplicationException(await resp.Content.ReadAsStringAsync());
                }
                var authids = auths.Select(a => a.AuthenticationID).ToList();
                var export = new authenticationexport() { exportdate = DateTime.Now, personid = initedByPersonID };
                foreach (var au in ctx.authentications.Where(a => authids.Contains(a.authenticationid)).ToList())
                    export.authentications.Add(au);
                ctx.authenticationexports.Add(export);
                ctx.SaveChanges();
                return export;
            }
        }
    }
}
