/*
 * Reads the connection settings, queries authentications from the last DaysToExport days up to
 * now, and uploads them through BakalariContext. It returns failure before any HTTP call when URL,
 * user or password is empty. It returns success without contacting the API when the window holds
 * no authentications.
 */
using System;
using System.Linq;
using JalnoTro;
using MilaLio.Scheduling;
using ImportExportLib;
using ImportExportLib.Bakalari;

namespace CSBeHereBakalari
{
    public abstract class BakalariExportAuthenticationsJob : ATypedBase
    {
    }

    internal class BakalariExportAuthenticationsJobImp : BakalariExportAuthenticationsJob
    {
        public override (bool success, string message) DoJob()
        {
            using var dbctx = new CsbehereDbContext();

            var bakalariCtx = new BakalariCtx(dbctx);
            if (!bakalariCtx.ConnectionDataValid()) return ValueTuple.Create(false, "Chybí přihlašovací údaje k systému Bakaláři");

            var authentications = PresenceExport.QueryAuthentications(dbctx, System.DateTime.Now.AddDays(-bakalariCtx.DaysToExport), System.DateTime.Now);
            if (!authentications.Any()) return ValueTuple.Create(true, "Žádné průchody k exportování");

            using var context = new BakalariContext(bakalariCtx.APIURL, bakalariCtx.APIUser, bakalariCtx.APIPassword);

            // .Result blocks until the upload ends, so a failed HTTP status surfaces as an
            // exception wrapped in AggregateException, not as a false result.
            var reply = context.PrepareAndUploadPresence(bakalariCtx, authentications).Result;
            return (true, $"Exportováno {authentications.Count()} průchodů: {reply}");
        }
    }
}
