/*
 * A scheduled job that imports SOL persons into the local database. It checks the connection
 * settings first and fails with their details if they are not usable. It then reads the persons,
 * builds a person-group map from them and passes both to the import, returning the import's flag
 * and summary.
 */
using MilaLio.Scheduling.Jobs;
using CSBeHereReports;
using ImportExportLib;
using ImportExportLib.Sol;
using System;
using System.Linq;

namespace csbeheresrv.Scheduling
{
    class SolDownloadPeopleJobImp : SolDownloadPeopleJob
    {
        public override (bool success, string message) DoJob()
        {
            using var dbctx = new JalnoTro.CsbehereDbContext();
            var solctx = new SolDBCtx(dbctx);

            // Nastav servis ve SOL
            (bool ok, string details) = SolFunctions.EnsureConnectionInformation(solctx);
            if (!ok)
                return (false, details);

            // Nahraj informace z SOL
            var persons = SolFunctions.ReadPersons(solctx);
            // An empty read is reported as success, because it may only mean that no records
            // matched the filter.
            if (persons.Count() == 0)
                return (true, "Nebyly importovány žádné záznamy. To může být způsobeno, že filtru neodpovídají žádné záznamy a nebo chybou volání služby SOL.");

            var mapper = SolFunctions.CreatePersongroupMap(persons);

            var (ok2, results) = SolFunctions.ImportPeople(solctx, persons, mapper, false);

            return (ok2, results.Summary);
        }
    }
}
