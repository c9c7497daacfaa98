/*
 * Tests desktop UI helpers: relay commands, the discovery of types marked with ModuleInfoAttribute
 * and their arrangement into a navigation tree, and a checkbox selector that writes into a shared
 * selection collection. Four dummy view classes carry a test attribute whose position path sets
 * the groups in the tree. ModuleTree subclasses the tree view model only to reach its protected
 * MakeModulesVisible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lantavex.UI.Desktop;
using Lantavex.UI.Desktop.MainWindow;
using Lantavex.UI.Generic;
using Xunit;

namespace CSBeHere.Tests.UI
{
    class TestModuleInfo : ModuleInfoAttribute
    {
        /// <summary>
        /// The caption is built from the id, so "Persons" gets "Persons caption"; the other base
        /// arguments are fixed for every test module.
        /// </summary>
        public TestModuleInfo(string id, string position) : base(id, position, id + " caption", "Simple", null) { }
    }

    [TestModuleInfo("Persons", "Base/People")] class PersonsView { }
    [TestModuleInfo("Areas", "Base/Places")] class AreasView { }
    [TestModuleInfo("Teams", "Base/People")] class TeamsView { }
    [TestModuleInfo("Report", "Reports")] class ReportView { }
    /// <summary>
    /// This class has no attribute, so it must not appear among the discovered modules.
    /// </summary>
    class NoModuleView { }

    class ModuleTree : TreeViewModel
    {
        public ModuleTree(List<(Type, ModuleInfoAttribute)> m) : base(m) { }
        /// <summary>
        /// Calling Show with no ids passes null, which the test expects to show every module.
        /// </summary>
        public void Show(params string[] ids) => MakeModulesVisible(ids.Length == 0 ? null : new HashSet<string>(ids));
    }

    public class FrameworkTests
    {
        [Fact]
        public void RelayCommandAsksItsPredicateAndPassesTypedParameter()
        {
            string got = null;
            var cmd = new RelayCommand<string>(s => got = s, s => s != null);
            Assert.False(cmd.CanExecute(null));
            Assert.False(cmd.CanExecute(5)); // another type arrives as default(T)
            Assert.True(cmd.CanExecute("x"));
            cmd.Execute("x");
            Assert.Equal("x", got);

            var runs = 0;
            var open = false;
            var plain = new RelayCommand(() => runs++, () => open);
            Assert.False(plain.CanExecute(null));
            open = true;
            Assert.True(plain.CanExecute(null));
            plain.Execute(null);
            Assert.Equal(1, runs);
            // A command built without a predicate reports that it can execute.
            Assert.True(new RelayCommand(() => { }).CanExecute(null));
        }

        [Fact]
        public void ModulesAreFoundByAttributeOrderedAndGroupedByPosition()
        {
            // Results are filtered to this namespace because the test assembly can hold other
            // modules. The expected order follows position: Persons and Teams share Base/People,
            // which comes before Base/Places and then Reports.
            var types = ModuleInfoAttribute.GetModulesInAssembly(typeof(FrameworkTests).Assembly).Where(t => t.Namespace == typeof(FrameworkTests).Namespace).ToList();
            Assert.Equal(new[] { typeof(PersonsView), typeof(TeamsView), typeof(AreasView), typeof(ReportView) }, types);

            // TeamsView is passed twice; the captions checked below show that it still appears
            // only once under People.
            var tree = new ModuleTree(types.Concat(new[] { typeof(TeamsView) })
                .Select(t => (t, (ModuleInfoAttribute)t.GetCustomAttributes(typeof(ModuleInfoAttribute), false).Single())).ToList());
            // Positions are split at "/" into nodes, giving the roots Base and Reports, with
            // People as the first child of Base.
            Assert.Equal(new[] { "Base", "Reports" }, tree.Roots.Select(n => n.Caption));
            var people = tree.Roots[0].Children[0];
            Assert.Equal(new[] { "Persons caption", "Teams caption" }, people.Children.Select(n => n.Caption));

            // Showing only Areas hides People, because both of its modules are hidden, but keeps
            // Base visible as an ancestor of Areas.
            tree.Show("Areas");
            Assert.Equal(new[] { "Areas" }, tree.Modules.Where(n => n.IsVisible).Select(n => n.ModuleInfo.ModuleId));
            Assert.False(people.IsVisible);
            Assert.True(tree.Roots[0].IsVisible);
            tree.Show();
            Assert.All(tree.Modules, n => Assert.True(n.IsVisible));

            // Highlighting works by view type, and passing null clears every highlight.
            tree.HighlightModule(typeof(TeamsView));
            Assert.Equal(new[] { typeof(TeamsView) }, tree.Modules.Where(n => n.IsHighlighted).Select(n => n.View));
            tree.HighlightModule(null);
            Assert.DoesNotContain(tree.Modules, n => n.IsHighlighted);
        }

        [Fact]
        public void SubListSelectorChecksIntoTheSelectionAndNotifiesChanges()
        {
            // The items include null to show that a null entry can be selected too. With "b"
            // preselected, only the second item starts checked, so AllChecked is null for the
            // mixed state.
            var selected = new ObservableRangeCollection<string>(new[] { "b" });
            var sel = new SubListSelector<string>(new[] { "a", "b", null }, selected);
            Assert.Equal(new[] { false, true, false }, sel.Items.Select(i => i.IsChecked));
            Assert.Null(sel.AllChecked);

            var changed = new List<string>();
            sel.Items[0].PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            sel.Items[0].IsChecked = true;
            // Checking an item appends it to the selection, so the order is b then a, and it
            // raises a single change for IsChecked.
            Assert.Equal(new[] { "b", "a" }, selected);
            Assert.Equal(new[] { nameof(SubListSelector<string>.CheckableItem.IsChecked) }, changed);

            sel.AllChecked = true;
            // Setting AllChecked to true selects every item in item order, a, b and then null.
            Assert.Equal(new[] { "a", "b", null }, selected);
            Assert.True(sel.AllChecked);
            sel.AllChecked = false;
            Assert.Empty(selected);
            Assert.False(sel.Items[1].IsChecked);
        }
    }
}
