/*
 * These tests drive the client's admin shell with small fakes. HolidayEditor swaps the database
 * write for a record of tracked states; AdminModuleInfo-marked views feed the module registry;
 * Shell, ZoneList and ZoneEditor carry the list-to-editor path without XAML or database. LogIn
 * writes ModuleAccess's private static fields by reflection to fake role grants. Static state is
 * shared between tests (ZoneList.Stored, DocumentManager, ModuleAccess's cache, App.LoggedPerson,
 * the add-in store), so each test sets what it reads first, and the access tests reset the login
 * and cache in finally.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.IO;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Xml.Linq;
using Csbehere;
using Csbehere.AddInInterfaces;
using Csbehere.Main;
using Csbehere.Modules;
using JalnoTro;
using Lantavex.Entity;
using Lantavex.UI.Desktop;
using Xunit;

namespace CSBeHere.Tests.Admin
{
    /// <summary>
    /// Valid decides Validate's answer. With FakeStore set, InternalSave records the states of the
    /// tracked holidays instead of writing them.
    /// </summary>
    class HolidayEditor : DBBasedVM_WithNotifications
    {
        public bool FakeStore, Valid = true;
        public readonly List<EntityState> Stored = new List<EntityState>();

        /// <summary>
        /// Adding to the context's set makes the context track the holiday as Added, which is what
        /// HasChanges and the recorded state then show.
        /// </summary>
        public holiday AddNew() => dbctx.holidays.Add(new holiday { name = "Nový rok" });
        public bool DoSave() => Save();
        protected override bool Validate() => Valid;

        // Stands for the database write only: records what would be written.
        protected override bool InternalSave()
        {
            // Without FakeStore the base write runs, and in the test the context's validation
            // throws before anything is stored.
            if (!FakeStore) return base.InternalSave();
            // After one AddNew this records a single Added.
            Stored.AddRange(dbctx.ChangeTracker.Entries<holiday>().Select(e => e.State));
            return true;
        }
    }

    class AdminModuleInfo : ModuleInfoAttribute
    {
        /// <summary>
        /// Every module made with this attribute sits at the same tree position, has the caption id
        /// + " caption" and has one sub-item, "Sub" → "Část"; kind gives the access levels the
        /// module offers.
        /// </summary>
        public AdminModuleInfo(string id, string kind) : base(id, TreePositions.BazovaData.Lide, id + " caption", kind, new Dictionary<string, string> { { "Sub", "Část" } }) { }
    }

    /// <summary>
    /// PeopleView and OtherPeopleView share the id "People", so building the registry from both
    /// fails, while listing PeopleView twice does not.
    /// </summary>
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
                // Exactly one holiday was tracked, and it was new.
                Assert.Equal(EntityState.Added, Assert.Single(vm.Stored));
                Assert.Equal(1, saved);

                // An invalid editor refuses to save and raises no ContextSaved, so the count stays
                // at 1.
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
        public void SmtpSettingsWithoutAStoredRowAreAddedOnceFilledIn()
        {
            using (var ctx = new CsbehereDbContext())
            {
                var table = ctx.smtpsettings;
                // The view model's constructor reads the settings through this empty set and finds
                // no row; the real set is put back before the checks, so Entry looks at the real
                // context.
                ctx.smtpsettings = new MilaLio.VacationTests.ListSet<smtpsetting>(); // the settings table read empty
                var vm = new Csbehere.Modules.GlobalSettings.SMTPSettingsVM(ctx);
                ctx.smtpsettings = table;

                // Empty settings validate without being added (Detached); once host is filled in,
                // Validate adds them (Added).
                Assert.True(vm.Validate());
                Assert.Equal(EntityState.Detached, ctx.Entry(vm.smtpsetting).State);
                vm.smtpsetting.host = "smtp.example.org";
                Assert.True(vm.Validate());
                Assert.Equal(EntityState.Added, ctx.Entry(vm.smtpsetting).State);
            }
        }

        [Fact]
        public void RegistryKeysModulesByIdWithTheLevelsARoleCanGrant()
        {
            // The same type twice gives one key, so the keys are "People" then "Backup".
            var items = Modules.Build(new[] { typeof(PeopleView), typeof(BackupView), typeof(PeopleView) });
            Assert.Equal(new[] { "People", "Backup" }, items.Keys);
            Assert.Equal("People caption", items["People"].Caption);
            Assert.Equal("Část", items["People"].ModuleSubItems["Sub"]);
            // Level numbers: 0 is none, 1 full, 2 read-only; FullAndReadOnly offers 0, 1 and 2,
            // Simple only 0 and 1.
            Assert.Equal(new short[] { 0, 1, 2 }, Modules.AccessLevelNamesForView(typeof(PeopleView)).Keys);
            Assert.Equal(new short[] { 0, 1 }, AccessLevelNames.LevelsOf(AccessLevelNames.Simple).Keys);
            // Two different views under one id throw.
            Assert.Throws<ArgumentException>(() => Modules.Build(new[] { typeof(PeopleView), typeof(OtherPeopleView) }));
        }

        [Fact]
        public void AddInLoaderLoadsANamedAddInBesideTheExeOnceAndSkipsMissingOnes()
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            // "NoSuchAddin" has no file beside the exe and is skipped, so one add-in comes back.
            var loaded = AddInAccess.Load(dir, new[] { "MivezoTheme", "NoSuchAddin" });
            var (info, resources) = Assert.Single(loaded);
            Assert.Equal("MivezoTheme", info.Name);
            Assert.Equal(System.Reflection.AssemblyName.GetAssemblyName(Path.Combine(dir, "MivezoTheme.dll")).Version.ToString(), info.Version);
            // Where WPF exists (Windows) the theme's resources are found; Mono cannot load its type.
            if (Type.GetType("Mono.Runtime") == null) Assert.Equal("MivezoResources", Assert.Single(resources).GetType().Name);
            // A second load of the same name returns nothing, and the store still holds the add-in
            // once.
            Assert.Empty(AddInAccess.Load(dir, new[] { "MivezoTheme" }));
            Assert.Single(AddInAccess.AddinStore.Addins, a => a.Name == "MivezoTheme");
            // A theme owns no modules.
            Assert.Empty(AddInAccess.AddinStore.ModuleOwners);

            // A real add-in: its module owner brings its module views into the registry.
            ClientResources();
            // The client's strings are merged first by the call above.
            Assert.Single(AddInAccess.Load(dir, new[] { "BakalariAddin" }));
            var modules = Modules.Build(Modules.ModuleTypes());
            // A module id from the add-in resolves to a view in the add-in's assembly, and the
            // client's own modules, such as "Zones", stay in the registry.
            Assert.Equal(typeof(BakalariAddin.BakalariModules).Assembly, modules["BakalariIntegrationManagement"].view.Assembly);
            Assert.Contains("Zones", modules.Keys);
        }

        // The zone editor without ZoneVM's load of every area from the database, in a view that loads no XAML.
        class ZoneEditor : ItemVMBaseNew<zone, SimpleEntityFactory<zone>>
        {
            public ZoneEditor(Func<CsbehereDbContext, (zone item, bool wasNew)> itemgetter) : base(itemgetter) { }
        }
        class ZoneDocument : UserControlBase { }

        // The shell: no document is open yet; each one made is kept.
        class Shell : IDocumentManager
        {
            /// <summary>
            /// Opened keeps every document created, in order.
            /// </summary>
            public readonly List<FrameworkElement> Opened = new List<FrameworkElement>();
            /// <summary>
            /// Returning null means no document is found, so the caller always goes on to
            /// CreateDocument.
            /// </summary>
            public T TrySelectDocument<T>(Func<T, bool> f, Action<T> doBeforeGoTo) where T : FrameworkElement => null;
            public T CreateDocument<T>(Type righttype, Func<T> c) where T : FrameworkElement { var d = c(); Opened.Add(d); return d; }
            public IEnumerable<IDocumentInfo> GetDocuments() => Enumerable.Empty<IDocumentInfo>();
            public void CloseDocument(IDocumentInfo di) { }
            public void ForceCloseDocument(IDocumentInfo di) { }
        }

        // A zone list whose items and delete answer the test sets; the removal only records what it would remove.
        class ZoneList : TableVMBaseNew<zone, SimpleEntityFactory<zone>, ZoneDocument, ZoneEditor, CanDeleteResult>
        {
            /// <summary>
            /// Set before a ZoneList is made: Items is already filled right after construction.
            /// </summary>
            public static zone[] Stored;
            public CanDeleteResult Answer;
            public readonly List<(List<zone>, CanDeleteResult)> Removed = new List<(List<zone>, CanDeleteResult)>();

            protected override string GenericTitle => "Zóny";
            /// <summary>
            /// The collection is a copy, so removing from Items leaves Stored as it was.
            /// </summary>
            protected override void FillItems() => Items = new ObservableCollection<zone>(Stored);
            /// <summary>
            /// This answer decides whether DeleteSelected goes on to the removal.
            /// </summary>
            protected override CanDeleteResult DeleteWarning() => Answer;
            /// <summary>
            /// Records the items and the answer instead of touching the database.
            /// </summary>
            protected override void RemoveItemsFromDB(CsbehereDbContext ctx, List<zone> items, CanDeleteResult candelete) => Removed.Add((items, candelete));
        }

        [Fact]
        public void ListDeletesTheSelectionOnlyWhenItsCheckAllowsAndHandsTheAnswerToTheRemoval()
        {
            ZoneList.Stored = new[] { new zone { zoneid = 1, name = "Sklad" }, new zone { zoneid = 2, name = "Kanceláře" } };
            var list = new ZoneList();
            list.SelectedItems = new List<zone> { list.Items[0] };

            // A refusing check: nothing reaches the removal and both items stay in the list.
            list.Answer = new CanDeleteResult(false);
            list.DeleteSelected();
            Assert.Empty(list.Removed);
            Assert.Equal(2, list.Items.Count);

            // An allowing check: the removal gets the selected item and this very answer object,
            // and the item leaves Items.
            list.Answer = new CanDeleteResult(true);
            list.DeleteSelected();
            var (items, answer) = Assert.Single(list.Removed);
            Assert.Same(list.Answer, answer);
            Assert.Equal("Sklad", Assert.Single(items).name);
            Assert.Equal("Kanceláře", Assert.Single(list.Items).name);
        }

        [Fact]
        public void NewItemOpensInAnEditorThatCanSave()
        {
            var shell = new Shell();
            // The document manager is static; every later test that opens a document goes through
            // this fake shell.
            DocumentManager.Init(shell);
            // Empty, so the list is built with no items.
            ZoneList.Stored = new zone[0];
            new ZoneList().OpenNew();
            // The editor is the DataContext of the one document the shell created.
            var editor = (ZoneEditor)Assert.Single(shell.Opened).DataContext;
            Assert.True(editor.IsNew);
            Assert.True(editor.SaveCommand.CanExecute(null));
        }

        // The client's own string resources, as its App merges them from Styles/Resources.xaml.
        static void ClientResources()
        {
            // Only one Application can be made per AppDomain, so an existing one is reused.
            var app = Application.Current ?? new Application();
            XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
            // Each String element of Admin/Resources.xaml beside the test binaries becomes an
            // application resource under its x:Key.
            var xaml = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Admin", "Resources.xaml"));
            foreach (var s in xaml.Root.Elements().Where(e => e.Name.LocalName == "String"))
                app.Resources[(string)s.Attribute(x + "Key")] = s.Value;
        }

        /// <summary>
        /// ModuleAccess's private cache of grants: module id → levels from the person's role rows;
        /// null after each access test.
        /// </summary>
        static readonly FieldInfo AccessCache = typeof(ModuleAccess).GetField("AccessCache", BindingFlags.NonPublic | BindingFlags.Static);

        // Person 7 logs in with the levels the rows of their roles grant, as ModuleAccess reads them from the database.
        static void LogIn(Dictionary<string, List<short>> grants)
        {
            // The logged person and ModuleAccess's remembered person id are both set to 7, and the
            // grants go straight into the cache.
            App.LoggedPerson = new person { personid = 7 };
            typeof(ModuleAccess).GetField("lastpersonid", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, (int?)7);
            AccessCache.SetValue(null, grants);
        }

        [Fact]
        public void ReadOnlyLevelOpensAListWithoutInsertDeleteOrEdit()
        {
            ZoneList.Stored = new[] { new zone { zoneid = 1, name = "Sklad" } };
            try
            {
                // Level 2 alone: the module opens read-only, and even with an allowing answer
                // DeleteSelected removes nothing.
                LogIn(new Dictionary<string, List<short>> { { "Zones", new List<short> { 2 } } });
                var list = new ZoneList { SelectedItems = new List<zone>(ZoneList.Stored), Answer = new CanDeleteResult(true) };
                Assert.True(Modules.ModuleAccessible(typeof(Csbehere.Modules.Zones.ZonesV)));
                // As the shell hands the levels to the module's view model.
                ((IModuleWithAccessControl)list).AccessLevels = Modules.AccessLevelsFor(typeof(Csbehere.Modules.Zones.ZonesV));
                Assert.False(list.CanInsert || list.CanDelete || list.CanEditSpecific(list.Items[0]));
                list.DeleteSelected();
                Assert.Empty(list.Removed);

                // A full level from another role opens it fully.
                LogIn(new Dictionary<string, List<short>> { { "Zones", new List<short> { 2, 1 } } });
                ((IModuleWithAccessControl)list).AccessLevels = Modules.AccessLevelsFor(typeof(Csbehere.Modules.Zones.ZonesV));
                Assert.True(list.CanInsert && list.CanDelete && list.CanEditSpecific(list.Items[0]));
            }
            finally
            {
                // Later tests start logged out with an empty cache.
                App.LoggedPerson = null;
                AccessCache.SetValue(null, null);
            }
        }

        [Fact]
        public void MenuShowsTheModulesTheRolesOfThePersonGrantAndTheirGroups()
        {
            ClientResources();
            try
            {
                // The super user sees every module.
                App.LoggedPerson = null;
                // With no logged person the tree is built for the super user.
                var tree = new BeHereTreeViewModel();
                Assert.All(tree.Modules, m => Assert.True(m.IsVisible));
                Assert.Contains(tree.Modules, m => m.ModuleInfo.ModuleId == "Zones");

                // A person sees what the rows of their roles grant, as ModuleAccess reads them from the database.
                LogIn(new Dictionary<string, List<short>> { { "Zones", new List<short> { 1 } }, { "Holidays", new List<short> { 2, 1 } } });
                // Grants for Zones (1) and Holidays (2, 1): only these two modules are visible,
                // and only the "Bázová data" root holds them.
                tree = new BeHereTreeViewModel();
                Assert.Equal(new[] { "Holidays", "Zones" }, tree.Modules.Where(m => m.IsVisible).Select(m => m.ModuleInfo.ModuleId).OrderBy(m => m));
                Assert.Equal(new[] { "Bázová data" }, tree.Roots.Where(r => r.IsVisible).Select(r => r.Caption));
                Assert.True(Modules.ModuleAccessible(typeof(Csbehere.Modules.Zones.ZonesV)));
                // Areas has no grant, so it is refused.
                Assert.False(Modules.ModuleAccessible(typeof(Csbehere.Modules.Areas.AreasV)));
                // Where the view model takes no levels (MainWindow.CreateDocument), a module needs the full level (1); level 2 alone is refused.
                Modules.EnsureNoSpecialAccessControl(typeof(Csbehere.Modules.Zones.ZonesV));
                // The cache is replaced directly: Holidays only read-only, Areas only level 0.
                AccessCache.SetValue(null, new Dictionary<string, List<short>> { { "Holidays", new List<short> { 2 } }, { "Areas", new List<short> { 0 } } });
                Assert.Throws<ApplicationException>(() => Modules.EnsureNoSpecialAccessControl(typeof(Csbehere.Modules.Holidays.HolidaysV)));
                // A row with no level above none is inconsistent data, not a missing grant.
                Assert.Throws<InvalidOperationException>(() => Modules.ModuleAccessible(typeof(Csbehere.Modules.Areas.AreasV)));
                // An item editor is no module: opened from a module the person passed, it has no check of its own.
                Assert.True(Modules.ModuleAccessible(typeof(Csbehere.Modules.Zones.ZoneV)));
                // The item editor ZoneV passes this check without a grant of its own.
                Modules.EnsureNoSpecialAccessControl(typeof(Csbehere.Modules.Zones.ZoneV));
            }
            finally
            {
                // Same reset as in the test above, since both change the static login and cache.
                App.LoggedPerson = null;
                AccessCache.SetValue(null, null);
            }
        }
    }
}
