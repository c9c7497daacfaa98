/*
 * Downloads students and staff, prefixes each ID with its type letter, and passes the people to
 * the shared import with the configured options. It returns failure when the connection settings
 * are incomplete. The job argument is parsed as an integer MissingCourseHandlingStrategy.
 */
using System;
using System.Linq;
using JalnoTro;
using MilaLio.Scheduling.Jobs;
using ImportExportLib.Bakalari;
using static ImportExportLib.Import;

namespace csbeheresrv.Scheduling
{
    class BakalariDownloadPeopleJobImp : BakalariDownloadPeopleJob
    {
        public override (bool success, string message) DoJob(string missingCourseHandlingStrategy)
        {
            using var context = new CsbehereDbContext();

            var bakalariCtx = new BakalariCtx(context);
            if (!bakalariCtx.ConnectionDataValid()) return ValueTuple.Create(false, "Chybí přihlašovací údaje k systému Bakaláři");

            using var httpContext = new BakalariContext(bakalariCtx.APIURL, bakalariCtx.APIUser, bakalariCtx.APIPassword);
            // Deleted people are routed to the discarded team only when DiscardPeople is on.
            var people = httpContext.LoadPeople(bakalariCtx.PupilsTeam, bakalariCtx.TeachersTeam, bakalariCtx.KeyTechId, bakalariCtx.FieldWithChip, bakalariCtx.DiscardPeople? bakalariCtx.DiscardedTeam: null);
            if (!people.Any()) return ValueTuple.Create(true, "Nebyly importovány žádné záznamy. To může být způsobeno, že filtru neodpovídají žádné záznamy a nebo chybou volání služby.");

            // E.g. student 123 becomes Z123 and staff 45 becomes U45. The export side splits this
            // letter off again unless ExportIdsInclusiveFirstChar is set.
            foreach (var person in people) person.ID = person.PersonType + person.ID;

            // int.Parse throws on a non-numeric argument. An unset ambiguous team or group is
            // passed as null.
            var importLog = ImportExportLib.Import.ImportPeople(people, new ImportOptions { ImportChip = bakalariCtx.DoImportKeys }, bakalariCtx.AmbiguousTeam?.teamid, bakalariCtx.ObligatoryButEmptyPersonGroup?.persongroupid, (MissingCourseHandlingStrategy)int.Parse(missingCourseHandlingStrategy), false);
            return (true, importLog.Summary);
        }
    }
}
