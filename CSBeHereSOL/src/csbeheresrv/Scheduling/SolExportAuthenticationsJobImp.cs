/*
 * A scheduled job that exports authentications to SOL, starting DaysToExport days before today.
 */
using MilaLio.Scheduling.Jobs;
using ImportExportLib;
using ImportExportLib.Sol;
using System;

namespace csbeheresrv.Scheduling
{
    class SolExportAuthenticationsJobImp : SolExportAuthenticationsJob
    {
        public override (bool success, string message) DoJob()
        {
            using var db = new JalnoTro.CsbehereDbContext();
            var solctx = new SolDBCtx(db);

            // Export docházky
            return SolFunctions.ExportAuthentications(solctx, DateTime.Today.AddDays(-solctx.DaysToExport), null, null);
        }
    }
}
