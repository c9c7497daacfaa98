/*
 * Tests the restore tool's command-line entry, how it describes a backup file, and how it rewrites
 * a connection string. CmdAPI.Run returns false for arguments it does not handle and throws
 * FormatException for a non-numeric position. It returns true once a restore is attempted, even
 * when the server cannot be reached.
 */
using System;
using System.Diagnostics;
using csbehereupd;
using DbRestorer;
using Xunit;

namespace CSBeHere.Tests.Tools
{
    public class DbRestorerTests
    {
        /// <summary>
        /// The cases are five arguments, seven arguments, and "/restore" instead of "-restore".
        /// None of them is the six-argument -restore form.
        /// </summary>
        [Theory]
        [InlineData("-restore|svc|Data Source=x|b.bak|1")]
        [InlineData("-restore|svc|Data Source=x|b.bak|1|7|extra")]
        [InlineData("/restore|svc|Data Source=x|b.bak|1|7")]
        public void CommandLine_OtherArgumentsDoNothing(string args)
        {
            Assert.False(CmdAPI.Run(args.Split('|')));
        }

        [Fact]
        public void CommandLine_NonNumericPositionIsRejected()
        {
            // "first" stands where a number is parsed.
            Assert.Throws<FormatException>(() => CmdAPI.Run(new[] { "-restore", "svc", "Data Source=127.0.0.1,1", "b.bak", "first", "7" }));
        }

        [Fact]
        public void CommandLine_RestoreWithoutServerEndsWithoutThrowing()
        {
            var watch = Stopwatch.StartNew();
            // Port 1 with Connect Timeout=1 makes the connection fail quickly. The 60-second bound
            // catches a run that hangs instead.
            Assert.True(CmdAPI.Run(new[] { "-restore", "csbehere-test-svc", "Data Source=127.0.0.1,1;Connect Timeout=1", "b.bak", "1", "7" }));
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60));
        }

        [Theory]
        [InlineData(@"D:\Backup\csbehere_V122_20261218.bak", "csbehere_V122_20261218.bak", "122")]
        [InlineData("/backup/manual.bak", "manual.bak", "?")]
        public void BackupInfo_ReadsFileNameAndVersion(string path, string fileName, string version)
        {
            var date = new DateTime(2026, 12, 18);
            // The separator is replaced so the path splits correctly on the running OS. The
            // version comes from the _V part of the name, and "?" is returned when there is none.
            var info = new DbBackupInfo(new DBUpdater.DbBackup { FullPath = path.Replace('\\', System.IO.Path.DirectorySeparatorChar), BackupDate = date, CreationDate = date });

            Assert.Equal(fileName, info.FileName);
            Assert.Equal(version, info.Version);
            Assert.Equal(date, info.BackupDate);
        }

        [Fact]
        public void ConnectionString_NamesTheRestorer()
        {
            // App is a SqlClient synonym of Application Name, so the existing value must give way
            // to DbRestorer while the catalog is kept.
            var cs = ConnectionStringUtils.TransformConnectionString("Data Source=srv;Initial Catalog=csbehere;Integrated Security=True;App=csbeheresrv");
            Assert.Contains("Application Name=DbRestorer", cs);
            Assert.Contains("Initial Catalog=csbehere", cs);
        }
    }
}
