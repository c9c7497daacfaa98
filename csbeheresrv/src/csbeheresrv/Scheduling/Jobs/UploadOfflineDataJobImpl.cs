/*
 * A job that pushes offline authorization data to each controller that is both enumerated by the
 * controller communication layer and found in the database by serial number. It logs one line per
 * controller saying whether the data changed.
 */
using csbeheresrv.OfflineAuthorization;
using JalnoTro;
using MilaLio.Scheduling.Jobs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace csbeheresrv.Scheduling.Jobs
{
	class UploadOfflineDataJobImpl : UploadOfflineDataJob
	{
		public override (bool success, string message) DoJob()
		{
			var msg = new StringBuilder();
			var e = new List<Exception>();
			using (var ctx = new CsbehereDbContext()) {
				// SingleOrDefault throws when two database rows share a serial number.
				foreach(var pair in
					LantavexCommunication.GetAllControllersInfos()
						.Select(ci => new {
							controller = ctx.controllers.SingleOrDefault(c => c.serialnr == ci.serialnr),
							info = ci
						})
						.Where(c => c.controller != null)
				) {
					// Errors are collected so that the remaining controllers are still updated;
					// afterwards they are rethrown together, and the message log is discarded.
					try {
						var res = csbeheresrv.OfflineAuthorization.Authorizations.ForControllerSynchronized(pair.info, true);
						msg.AppendLine(
							$"[{DateTime.Now}] Aktualizace řídící jednotky {pair.info.name}({pair.controller.controllerid}): " +
							(res ? "aktualizováno" : "bylo aktuální")
						);
					} catch(Exception ex) {
						e.Add(ex);
					}
				}
			}
			//throw aggregate exception if any
			if(e.Any()) throw new AggregateException(e);

			return (true, msg.ToString());
		}
	}
}
