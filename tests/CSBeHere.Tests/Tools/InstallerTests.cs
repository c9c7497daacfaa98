/*
 * Tests the installer's steps without a live SQL Server or IIS. The database view model must build
 * an integrated-security connection string and validate its fields, and the service step must wrap
 * a SQL-login string in an Entity Framework connection string. The web step must rewrite the
 * connection string file of a copied web app, the licence step must give up when no licence server
 * answers, and the directory copier must copy a whole tree. Tests that touch the disk work in a
 * new folder under the temp path named by a GUID and delete it in finally, so runs share no files.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Installer;
using Installer.Installers;
using Installer.Resources;
using Installer.ViewModel;
using Xunit;

namespace CSBeHere.Tests.Tools
{
    public class InstallerTests
    {
        [Fact]
        public void DatabaseStep_BuildsConnectionStringFromServerInstanceAndDatabase()
        {
            // SelectedIntance is spelled as the view model's property is, and the instance keeps
            // its backslash so it can serve as the data source.
            var vm = new DatabaseVM { SelectedIntance = @"SRV01\SQL2017", DatabaseName = "csbh_test" };

            // Parsing the generated string again checks its serialized form, not only the
            // builder's properties.
            var csb = new SqlConnectionStringBuilder(vm.ConnectionStringBuilder.ConnectionString);
            Assert.Equal(@"SRV01\SQL2017", csb.DataSource);
            Assert.Equal("csbh_test", csb.InitialCatalog);
            Assert.True(csb.IntegratedSecurity);
            Assert.Equal("csbh_test", vm.GetDbName());

            // A later change of DatabaseName must reach the same builder, so the builder follows
            // the property rather than keeping the value it was first given.
            vm.DatabaseName = "other";
            Assert.Equal("other", vm.ConnectionStringBuilder.InitialCatalog);
        }

        [Fact]
        public void ServiceStep_EntityConnectionStringUsesSqlLogin()
        {
            // The password holds a semicolon and a quote, which would split or end a hand-built
            // connection string; parsing it back proves the password comes through unchanged.
            var ecsb = new System.Data.Entity.Core.EntityClient.EntityConnectionStringBuilder(
                CSServiceInstaller.EntityConnectionString(@".\SQL2017", "csbh_test", "csbeheresrv", "p;w'd"));

            Assert.Equal("System.Data.SqlClient", ecsb.Provider);
            Assert.Contains("res://*/CsbehereDataModel.ssdl", ecsb.Metadata);
            var csb = new SqlConnectionStringBuilder(ecsb.ProviderConnectionString);
            Assert.Equal(@".\SQL2017", csb.DataSource);
            Assert.Equal("csbh_test", csb.InitialCatalog);
            Assert.False(csb.IntegratedSecurity);
            Assert.Equal("csbeheresrv", csb.UserID);
            Assert.Equal("p;w'd", csb.Password);
        }

        [Fact]
        public void WebStep_ReplacesTheConnectionStringTheWebAppShipsWith()
        {
            // Copies of the web app's two config files are used so the originals are never
            // changed.
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (var file in new[] { "Web.config", "Conns.config" })
                File.Copy(Path.Combine(Web.HostTests.AppDir(), file), Path.Combine(dir, file));
            try
            {
                var cs = CSServiceInstaller.EntityConnectionString(@".\SQL2017", "csbh_test", "csbeheresrv", "pwd");
                IISInstaller.SetConnectionString(dir, cs);

                // The string must appear in Conns.config as its single add element named
                // CsbehereDbContext, while Web.config keeps pointing at that file through
                // configSource.
                var add = Assert.Single(XDocument.Load(Path.Combine(dir, "Conns.config")).Root.Elements("add"));
                Assert.Equal("CsbehereDbContext", (string)add.Attribute("name"));
                Assert.Equal(cs, (string)add.Attribute("connectionString"));
                Assert.Equal("Conns.config", (string)XDocument.Load(Path.Combine(dir, "Web.config")).Root.Element("connectionStrings").Attribute("configSource"));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void DatabaseStep_ValidateNamesMissingFieldsFolderAndBackup()
        {
            // A path named by a fresh GUID does not exist, so both the backups folder and the
            // initial backup inside it are missing.
            var missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            // A DatabaseName of one space must count as missing, so whitespace is treated the same
            // as empty.
            var vm = new DatabaseVM
            {
                DatabaseName = " ",
                ScheduleBackups = true,
                BackupsFolder = missing,
                InitBackup = new DatabaseVM.BackupInfo { BackupFile = Path.Combine(missing, "csbehere.bak") }
            };

            // All messages are collected because the test expects every problem to be reported at
            // once, not only the first one.
            var messages = vm.Validate().ToList();

            Assert.Contains("Field DatabaseName is required", messages);
            Assert.Contains("Field SelectedIntance is required", messages);
            Assert.Contains($"Backup folder {missing} not found", messages);
            Assert.Contains($"Initial Db backup {vm.InitBackup.BackupFile} not found", messages);
        }

        [Fact]
        public void DatabaseStep_OffersManualDatabaseWithoutBackupsFolder()
        {
            var vm = new DatabaseVM();

            // The last discovered entry is the manual choice and has no backup file, while the
            // first entry is the default InitBackup.
            var manual = vm.DicoveredBackups.Last();

            Assert.Null(manual.BackupFile);
            Assert.Same(vm.DicoveredBackups.First(), vm.InitBackup);
        }

        /// <summary>
        /// Points at loopback port 1 with a one-second timeout, so any connection attempt fails
        /// fast; the instance lookup throws outright.
        /// </summary>
        class NoDb : IDbInfo
        {
            public SqlConnectionStringBuilder ConnectionStringBuilder { get; } = new SqlConnectionStringBuilder { DataSource = "127.0.0.1,1", ConnectTimeout = 1 };
            public string GetInstanceName() => throw new InvalidOperationException("no SQL Server");
            public string GetDbName() => "csbehere";
        }

        [Fact]
        public void LicenceStep_RefusesWithoutLicenceServer()
        {
            // licenseurl is static, so this address stays set for any later test in the same
            // process.
            CSServiceInstaller.licenseurl = "https://127.0.0.1:1/Licensing.svc";
            var vm = new LicenceTabVM(new NoDb());

            // Waits at most 60 seconds; the asserts then require that the failure is recorded,
            // processing is reset and some licence text is still shown.
            vm.QueryLicenceAsync().Wait(TimeSpan.FromSeconds(60));

            Assert.False(vm.IsLicenceActive);
            Assert.False(vm.IsProcessing);
            Assert.Equal(Constants.Licence_retrievingResErr, vm.RetrievalResult);
            Assert.False(string.IsNullOrEmpty(vm.LicenceText));
        }

        [Fact]
        public void CopyAll_CopiesTreeAndOverwritesOnlyWhenAsked()
        {
            var root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var src = Path.Combine(root, "src");
            var dst = Path.Combine(root, "dst");
            Directory.CreateDirectory(Path.Combine(src, "a", "b"));
            File.WriteAllText(Path.Combine(src, "top.txt"), "1");
            File.WriteAllText(Path.Combine(src, "a", "b", "deep.txt"), "2");
            try
            {
                // The first copy into a missing destination must create the nested a/b folders.
                CSDirectoriesFiles.CopyAll(src, dst, false);
                Assert.Equal("1", File.ReadAllText(Path.Combine(dst, "top.txt")));
                Assert.Equal("2", File.ReadAllText(Path.Combine(dst, "a", "b", "deep.txt")));

                File.WriteAllText(Path.Combine(src, "top.txt"), "new");
                // With overwrite false, an existing target file raises IOException and keeps its
                // old content "1".
                Assert.Throws<IOException>(() => CSDirectoriesFiles.CopyAll(src, dst, false));
                Assert.Equal("1", File.ReadAllText(Path.Combine(dst, "top.txt")));

                CSDirectoriesFiles.CopyAll(src, dst, true);
                Assert.Equal("new", File.ReadAllText(Path.Combine(dst, "top.txt")));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
