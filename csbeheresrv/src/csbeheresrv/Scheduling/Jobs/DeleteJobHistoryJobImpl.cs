/*
 * A job that parses a day count and runs the history-deleting database routine inside a committed
 * transaction. It reports the number the routine returns, and int.Parse throws on a non-numeric
 * count.
 */
using JalnoTro;
using MilaLio.Scheduling.Jobs;

namespace csbeheresrv.Scheduling.Jobs
{
	class DeleteJobHistoryJobImpl : DeleteJobHistoryJob
	{
		public override (bool success, string message) DoJob(string daycount)
		{
			var dc = int.Parse(daycount);
			int deleted;

			using (var ctx = new CsbehereDbContext())
			using (var x = ctx.BeginTransaction()) {
				deleted = ctx.deletejobhistory(dc);
				x.Commit();
			}

			return (true, string.Format("Smazáno {0} záznamů o historii", deleted));
		}
	}
}
