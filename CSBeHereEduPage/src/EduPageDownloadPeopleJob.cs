/*
 * Scheduled job that pulls the EduPage people list and imports it locally. It checks that the API
 * key, school name and both teams are configured. It then downloads the base data synchronously,
 * maps it to persons and runs the shared people import. Its message combines card-decoding
 * warnings with the import summary.
 */
using System;
using System.Linq;
using JalnoTro;
using MilaLio.Scheduling;
using static ImportExportLib.Import;

namespace CSBeHereEduPage
{
    public class EduPageDownloadPeopleJob : ATypedBase
    {       
        public override (bool success, string message) DoJob()
        {
            using var db = new CsbehereDbContext();
            EduPageCtx epctx = new EduPageCtx(db);
            // Checks run in order and return the first failure as an unsuccessful result with a
            // Czech message, before any network call is made.
            if (epctx.apikey == null) return (false, $"EduPage - chybí API KEY");
            if (epctx.edupage_name == null) return (false, $"EduPage - chybí edupage_name");
            if (epctx.StudentsTeam == null) return (false, $"Chybí kategorie studenti");
            if (epctx.TeachersTeam == null) return (false, $"Chybí kategorie učitelé");
            // Blocks on the async download; a network or XML failure propagates as an exception
            // rather than a result tuple.
            var bd = EduPageAccess.ReadBaseData(epctx).Result;
            var (persons, varovani) = EduPageImport.GetPersons(epctx, bd);
            // ToList forces the lazy person mapping, which is what fills varovani; it must run
            // before varovani is inspected.
            var log = ImportPeople(persons.ToList(), new ImportOptions() { ImportChip = epctx.DoImportKeys }, null,
                  epctx.ObligatoryButEmptyPersonGroup?.persongroupid, MissingCourseHandlingStrategy.ImportAnyway, autocreatecarryoutorcategory: false);
            if (varovani.Any())
                return (true, string.Join(Environment.NewLine, varovani) + Environment.NewLine + log.Summary);
            else
                return (true, log.Summary);
        }
    }
}
