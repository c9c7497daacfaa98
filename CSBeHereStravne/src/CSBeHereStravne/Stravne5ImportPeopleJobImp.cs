/*
 * Scheduled job that runs the Stravne5 people import on a new database context, disposed on exit,
 * and returns the import log's summary.
 */
using JalnoTro;
using MilaLio.Scheduling.Jobs;
using ImportExportLib.Stravne;

namespace CSBeHereStravne
{
	internal class Stravne5ImportPeopleJobImp : Stravne5ImportPeopleJob
	{
		public override (bool success, string message) DoJob ()
		{
			using CsbehereDbContext db = new CsbehereDbContext ();
			ImportExportLib.Import.ImportLog il = Stravne5Import.ImportPeople (new Stravne5Ctx (db), false);
			return (true, il.Summary);
		}
	}
}
