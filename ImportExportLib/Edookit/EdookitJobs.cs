/*
 * Two scheduled jobs open their own database context and build an EdookitCtx on it. They check
 * that connection settings exist before calling the Edookit import or export. Missing
 * configuration comes back as an unsuccessful result with a message, not an exception. DoJob is
 * synchronous, so the async Edookit calls are waited on with .Result, and any HTTP or import
 * failure escapes as an exception.
 */
using System;
using System.Linq;
using JalnoTro;
using MilaLio.Scheduling;
using static ImportExportLib.Import;

namespace ImportExportLib.Edookit
{
    /// <summary>Scheduled import of active pupils and staff from Edookit; missing classes are created.</summary>
    public class EdookitDownloadPeopleJob : ATypedBase
    {
        public override (bool success, string message) DoJob()
        {
            using var db = new CsbehereDbContext();
            var ctx = new EdookitCtx(db);
            if (!ctx.ConnectionFilled()) return (false, "Chybí přihlašovací údaje k systému Edookit");
            if (ctx.StudentsTeam == null || ctx.TeachersTeam == null) return (false, "Chybí kategorie žáků nebo pracovníků");
            // ToDictionary throws if Edookit returns the same PkTrida twice.
            var trida_map = EdookitImport.ImportTrid(ctx).Result.ToDictionary(t => t.PkTrida, t => t.Zkratka);
            var (zaci, varovanizaci) = EdookitImport.ImportZaku(ctx, trida_map).Result;
            var (pracovnici, varovanipracovn) = EdookitImport.ImportPracovniku(ctx).Result;
            // Only people with AktivniEvidence set are imported. Pupils and staff are merged into
            // one IPerson list, so a single ImportPeople run handles both.
            var log = ImportPeople(zaci.Where(z => z.AktivniEvidence).Cast<IPerson>().Concat(pracovnici.Where(p => p.AktivniEvidence)).ToList(),
                new ImportOptions() { ImportChip = ctx.DoImportKeys }, null, ctx.ObligatoryButEmptyPersonGroup?.persongroupid, MissingCourseHandlingStrategy.OnlyAddNewOnes, false);
            // The message lists the pupil warnings, then the staff warnings, then the import log's
            // summary, one per line.
            return (true, string.Join(Environment.NewLine, varovanizaci.Concat(varovanipracovn).Concat(new[] { log.Summary })));
        }
    }

    /// <summary>Scheduled export of passages to Edookit, run by nobody in particular.</summary>
    public class EdookitExportAuthenticationsJob : ATypedBase
    {
        public override (bool success, string message) DoJob()
        {
            using var db = new CsbehereDbContext();
            var ctx = new EdookitCtx(db);
            if (!ctx.ConnectionFilled()) return (false, "Chybí přihlašovací údaje k systému Edookit");
            // A null export means nothing was waiting to be sent, and it is reported as 0
            // passages.
            var export = EdookitExport.ExportPruchodu(ctx, null).Result;
            return (true, $"Exportováno {export?.authentications.Count ?? 0} průchodů");
        }
    }
}
