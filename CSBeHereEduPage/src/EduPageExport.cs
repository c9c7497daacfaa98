/*
 * Sends recent recorded authentications to EduPage and records which ones were sent. It selects
 * authentications from the last DaysToExport days whose person ID begins with "T" or "S". It links
 * the matching database rows to a new authenticationexport, posts them through WriteBeeps, and
 * only then saves.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using JalnoTro;
using ImportExportLib;
using static ImportExportLib.Import;

namespace CSBeHereEduPage
{
    public class EduPageExport
    {
        public static async Task<authenticationexport> ExportPruchodu(EduPageCtx edupagectx, int? initedByPersonID)
        {
            using (var ctx = new CsbehereDbContext())
            {
                var auths = PresenceExport.QueryAuthentications(ctx, DateTime.Now.AddDays(-edupagectx.DaysToExport), DateTime.Now)
                    .Where(a => a.PersonID.StartsWith("T") || a.PersonID.StartsWith("S")).ToList();
                // Returns null and creates no export record when nothing qualifies.
                if (!auths.Any())
                    return null;
                var export = new authenticationexport() { exportdate = DateTime.Now, personid = initedByPersonID };
                ctx.authenticationexports.Add(export);
                var authids = auths.Select(a => a.AuthenticationID).ToList();
                foreach (var au in ctx.authentications.Where(a => authids.Contains(a.authenticationid)).ToList())
                {
                    export.authentications.Add(au);
                }
                // Posting before SaveChanges means a failed upload throws and leaves no saved
                // export record.
                await EduPageAccess.WriteBeeps(edupagectx, auths);
                ctx.SaveChanges();
                return export;
            }
        }
    }
}
