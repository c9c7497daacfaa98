using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.IO;
using System.Linq;
using Csbehere;
using Csbehere.AddInInterfaces;
using Csbehere.Modules;
using JalnoTro;
using Lantavex.Entity;
using Lantavex.UI.Desktop;
using Xunit;

namespace CSBeHere.Tests.Admin
{
    class HolidayEditor : DBBasedVM_WithNotifications
    {
        public bool FakeStore, Valid = true;
        public readonly List<EntityState> Stored = new List<EntityState>();

        public holiday AddNew() => dbctx.holidays.Add(new holiday { name = "Nový rok" });
        public bool DoSave() => Save();
        protected override bool Validate() => Valid;

        // Stands for the database write only: records what would be written.
        protected override bool InternalSave()
        {
            if (!FakeStore) return base.InternalSave();
            Stored.AddRange(dbctx.ChangeTracker.Entries<holiday>().Select(e => e.State));
            return true;
        }
    }

    class AdminModuleInfo : ModuleInfoAttribute
    {
        public AdminModuleInfo(string id, string kind) : base(id, TreePositions.BazovaData.Lide, id + " caption", kind, new Dictionary<string, string> { { "Sub", "Část" } }) { }
    }

    [AdminModuleInfo("People", AccessLevelNames.FullAndReadOnly)] class PeopleView { }
    [AdminModuleInfo("Backup", AccessLevelNames.Medium)] class BackupView { }
    [AdminModuleInfo("People", AccessLevelNames.Simple)] class OtherPeopleView { }

    public class AdminShellTests
    {
        [Fact]
        public void EditorSavesANewItemAndRefusesAnInvalidOne()
        {
            using (var vm = new HolidayEditor { FakeStore = true })
            {
                var saved = 0;
                vm.ContextSaved += (s, e) => saved++;
                vm.AddNew();
                Assert.True(vm.HasChanges);
                Assert.True(vm.DoSave());
                Assert.Equal(EntityState.Added, Assert.Single(vm.Stored));
                Assert.Equal(1, saved);

                vm.Valid = false;
                Assert.False(vm.DoSave());
                Assert.Equal(1, saved);
            }
            using (var vm = new HolidayEditor())
            {
                var saved = 0;
                vm.ContextSaved += (s, e) => saved++;
                vm.AddNew();
                // No activity: the context refuses the item before anything reaches the database.
                Assert.Throws<DbEntityValidationException>(() => vm.DoSave());
                Assert.Equal(0, saved);
                Assert.Equal(CanCloseState.YesSaved, vm.CanClose());
            }
        }

        [Fact]
        public void RegistryKeysModulesByIdWithTheLevelsARoleCanGrant()
        {
            var items = Modules.Build(new[] { typeof(PeopleView), typeof(BackupView), typeof(PeopleView) });
            Assert.Equal(new[] { "People", "Backup" }, items.Keys);
            Assert.Equal("People caption", items["People"].Caption);
            Assert.Equal("Část", items["People"].ModuleSubItems["Sub"]);
            Assert.Equal(new short[] { 0, 1, 2 }, Modules.AccessLevelNamesForView(typeof(PeopleView)).Keys);
            Assert.Equal(new short[] { 0, 1 }, AccessLevelNames.LevelsOf(AccessLevelNames.Simple).Keys);
            Assert.Throws<ArgumentException>(() => Modules.Build(new[] { typeof(PeopleView), typeof(OtherPeopleView) }));
        }

        [Fact]
        public void AddInLoaderLoadsANamedAddInBesideTheExeOnceAndSkipsMissingOnes()
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            var loaded = AddInAccess.Load(dir, new[] { "MivezoTheme", "NoSuchAddin" });
            var (info, resources) = Assert.Single(loaded);
            Assert.Equal("MivezoTheme", info.Name);
            Assert.Equal(System.Reflection.AssemblyName.GetAssemblyName(Path.Combine(dir, "MivezoTheme.dll")).Version.ToString(), info.Version);
            // Where WPF exists (Windows) the theme's resources are found; Mono cannot load its type.
            if (Type.GetType("Mono.Runtime") == null) Assert.Equal("MivezoResources", Assert.Single(resources).GetType().Name);
            Assert.Empty(AddInAccess.Load(dir, new[] { "MivezoTheme" }));
            Assert.Single(AddInAccess.AddinStore.Addins, a => a.Name == "MivezoTheme");
            Assert.Empty(AddInAccess.AddinStore.ModuleOwners);
        }
    }
}
