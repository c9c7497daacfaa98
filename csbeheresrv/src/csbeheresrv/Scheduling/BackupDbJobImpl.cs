/*
 * A scheduled job that writes a backup of the current database to a file and reports the resulting
 * path.
 */
using JalnoTro;
using MilaLio.Scheduling.Jobs;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using MilaLio.Scheduling;

namespace csbeheresrv.Scheduling
{
    class BackupDbJobImpl : BackupDbJob
    {
        public override (bool success, string message) DoJob(string directory, string fileName)
        {
            var now = DateTime.Now;
            using (var ctx = new CsbehereDbContext())
            {
                // An empty directory falls back to the backup path in the first global settings
                // row, or to '.' when that path is null.
                var dir = string.IsNullOrEmpty(directory)
                    ? ctx.csbehereglobals.First().backupspath ?? "."
                    : directory;

                fileName = ReplaceControlSequences(fileName ?? "zaloha.bak", now);
                var fullP = Path.Combine(dir, fileName);

                EventLogWriter.WriteInfo("Creating DB backup at '" + fullP + "'");

                ctx.BackupCurrentDatabase(fullP);

                Trace.WriteLine("Created DB backup at '" + fullP + "'");
                return (true, "Úspěšně vytvořena záloha DB '" + fullP + "'");
            }
        }
    }
}
