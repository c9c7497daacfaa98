/*
 * Scheduled job that runs the Stravne people import on a new database context, disposed on exit,
 * and returns the log summary.
 */
using JalnoTro;
using MilaLio.Scheduling.Jobs;
using static ImportExportLib.Import;
using ImportExportLib.Stravne;

namespace csbeheresrv.Scheduling
{
	internal class StravneImportPeopleJobImp : StravneImportPeopleJob
	{
		public override (bool success, string message) DoJob ()
		{
			using var db = new CsbehereDbContext ();
			ImportLog il = StravneImport.ImportPeople (new StravneCtx (db), false);
			return (true, il.Summary);
		}
	}
}
