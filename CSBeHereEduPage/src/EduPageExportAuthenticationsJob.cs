/*
 * Scheduled job that validates the school name and API key, runs the export synchronously and
 * reports how many authentications were sent.
 */
using JalnoTro;
using MilaLio.Scheduling;

namespace CSBeHereEduPage
{
    public class EduPageExportAuthenticationsJob : ATypedBase
    {
        public override (bool success, string message) DoJob()
        {
            using var db = new CsbehereDbContext();
            EduPageCtx epctx = new EduPageCtx(db);
            if (epctx.apikey == null) return (false, $"EduPage - chybí API KEY");
            if (epctx.edupage_name == null) return (false, $"EduPage - chybí edupage_name");
            var t = EduPageExport.ExportPruchodu(epctx, null);
            t.Wait();
            authenticationexport expt = t.Result;
            // A null export, meaning nothing was found, reports 0.
            return (true, $"Exportováno {expt?.authentications.Count ?? 0} průchodů");
        }
    }
}
