/*
 * A WPF checkbox tree of people, grouped by a selectable grouping and optionally filtered to
 * people on current duty or people who are present. PersonGroupByTreeVM reads the logged-in
 * person's saved choices in its constructor and writes them back through SaveCheckboxesCommand.
 * Assigning ViewModel loads the selectable persons once, lets the view model check all of them if
 * that was requested, and then binds the grouping index, both filters and the checked set to it.
 * Each change to one of those three bound values rebuilds the tree from the cached list.
 * CreateTree filters that list, groups it under a single root, and then drops checked people who
 * no longer have a leaf.
 */
using JalnoTro;
using MilaLio.Utils;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using Lantavex.UI.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Csbehere.CommonControls;
using System.Windows.Input;
using Z.EntityFramework.Plus;
using System.Data.Entity;
using CSBeHereEFPlus;
using Lantavex.Base;

namespace Csbehere.SpecificControls
{
    class StructureNode : TreeNode
    {
        public string name { get; set; }
    }
    class PersonNode : LeafNode<person>
    {
        /// <summary>
        /// A null person gives the anonymous label and is used for the AllowsNull leaf. A nick is
        /// added in parentheses, so a nick of "Ben" appends " (Ben)" after the last and first name.
        /// </summary>
        public string name => (data == null) ? Properties.Labels.Anonymni : data.lastnamefirstname + (data.nick.IsNullOrEmpty() ? "" : (" (" + data.nick + ")"));
    }

    class GroupedLevelTemplateSelector : DataTemplateSelector
    {
        public DataTemplate StructureTemplate { get; set; }
        public DataTemplate PersonTemplate { get; set; }

        /// <summary>
        /// Any other item type throws, so only these two node types may be placed in the tree.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is StructureNode)
                return StructureTemplate;
            else if (item is PersonNode)
                return PersonTemplate;

            else throw new ApplicationException("Invalid node!");
        }
    }

    /// <summary>
    /// Interaction logic for PersonGroupByTree.xaml
    /// </summary>
    public partial class PersonGroupByTree : CheckBoxTree<person>
    {
        /// <summary>
        /// A list held in memory. The filters work on this list without querying again, and it is
        /// reloaded only when a view model is assigned or when it is still null in CreateTree.
        /// </summary>
        List<person> SelectablePersons;

        /// <summary>
        /// When true, CreateTree adds a leaf for a null person, and a null entry in CheckedItems
        /// survives the pruning.
        /// </summary>
        public bool AllowsNull
        {
            get { return (bool)GetValue(AllowsNullProperty); }
            set { SetValue(AllowsNullProperty, value); }
        }

        public static readonly DependencyProperty AllowsNullProperty =
            DependencyProperty.Register("AllowsNull", typeof(bool), typeof(PersonGroupByTree), new PropertyMetadata(false));

        public bool ShowCheckBoxes
        {
            get { return (bool)GetValue(ShowCheckBoxesProperty); }
            set { SetValue(ShowCheckBoxesProperty, value); }
        }

        public static readonly DependencyProperty ShowCheckBoxesProperty =
            DependencyProperty.Register("ShowCheckBoxes", typeof(bool), typeof(PersonGroupByTree), new PropertyMetadata(true));

        public PersonGroupByTree()
        {
            InitializeComponent();
        }

        public PersonGroupByTreeVM ViewModel
        {
            get => (PersonGroupByTreeVM)GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }

        public static readonly DependencyProperty ViewModelProperty =
            DependencyProperty.Register("ViewModel", typeof(PersonGroupByTreeVM), typeof(PersonGroupByTree), new FrameworkPropertyMetadata(ViewModelChanged));

        /// <summary>
        /// Persons are loaded before PeopleListCreated because checking all of them needs the list.
        /// The bindings come last, and any binding that changes a value rebuilds the tree through
        /// that value's change callback.
        /// </summary>
        private static void ViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PersonGroupByTree pgbt = (PersonGroupByTree)d;
            PersonGroupByTreeVM vm = (PersonGroupByTreeVM)e.NewValue;
            if (vm == null)
                return;
            pgbt.FillSelectablePersons(vm.SelectablePeopleFilter);
            vm.PeopleListCreated(pgbt.SelectablePersons);
            pgbt.SetBinding(GroupingIndexProperty, new Binding() { Source = vm, Path = new PropertyPath(nameof(vm.GroupingIndex)) });
            pgbt.SetBinding(WithDutyOnlyProperty, new Binding() { Source = vm, Path = new PropertyPath(nameof(vm.WithDutyOnly)) });
            pgbt.SetBinding(PresentOnlyProperty, new Binding() { Source = vm, Path = new PropertyPath(nameof(vm.PresentOnly)) });
            pgbt.SetBinding(CheckedItemsProperty, new Binding() { Source = vm, Path = new PropertyPath(nameof(vm.CheckedPeople)) });
        }

        public int GroupingIndex
        {
            get => (int)GetValue(GroupingIndexProperty);
            set => SetValue(GroupingIndexProperty, value);
        }

        /// <summary>
        /// BindsTwoWayByDefault makes the plain Bindings set in ViewModelChanged two-way, so
        /// changes made in the tree flow back into the view model, and SaveCheckboxesCommand then
        /// saves them.
        /// </summary>
        public static readonly DependencyProperty GroupingIndexProperty =
            DependencyProperty.Register("GroupingIndex", typeof(int), typeof(PersonGroupByTree), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, GroupingIndexChanged));

        private static void GroupingIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PersonGroupByTree pgbt = (PersonGroupByTree)d;
            pgbt.CreateTree();
        }

        public bool WithDutyOnly
        {
            get => (bool)GetValue(WithDutyOnlyProperty);
            set => SetValue(WithDutyOnlyProperty, value);
        }

        public static readonly DependencyProperty WithDutyOnlyProperty =
            DependencyProperty.Register("WithDutyOnly", typeof(bool), typeof(PersonGroupByTree), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, WithDutyOnlyChanged));

        private static void WithDutyOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PersonGroupByTree pgbt = (PersonGroupByTree)d;
            pgbt.CreateTree();
        }

        public bool PresentOnly
        {
            get => (bool)GetValue(PresentOnlyProperty);
            set => SetValue(PresentOnlyProperty, value);
        }

        public static readonly DependencyProperty PresentOnlyProperty =
            DependencyProperty.Register("PresentOnly", typeof(bool), typeof(PersonGroupByTree), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, PresentOnlyChanged));

        private static void PresentOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PersonGroupByTree pgbt = (PersonGroupByTree)d;
            pgbt.CreateTree();
        }

        /// <summary>
        /// A null connection string gives an empty list. The three Future calls are batched with
        /// the persons query into one round trip, so teams, groups and activities are loaded into
        /// the context when the persons materialize. Sorting by last name and then first name is
        /// done in memory.
        /// </summary>
        void FillSelectablePersons(System.Linq.Expressions.Expression<Func<person, bool>> PeopleFilter)
        {
            if (CsbehereDbContext.SqlConnectionString != null) //pro design
            {
                using (CsbehereDbContext dbctx = new CsbehereDbContext())
                {
                    dbctx.teams.Future();
                    dbctx.persongroups.Future();
                    dbctx.activities.Future();

                    var q = dbctx.GetVisiblePersons(App.LoggedPersonId);
                    if (PeopleFilter != null)
                        q = q.Where(PeopleFilter);
                    SelectablePersons = q.Include(p => p.personduties).Include(p => p.personstate).Future().ToList().OrderBy(p=>p.lastname).ThenBy(p=>p.firstname).ToList();
                }
            }
            else
                SelectablePersons = new List<person>();
        }

        protected override void CreateTree()
        {
            // Covers a tree that is built before any view model is assigned: everything visible is
            // loaded, without a filter.
            if (SelectablePersons == null)
                FillSelectablePersons(null);
            IEnumerable<person> resultq = SelectablePersons;

            // A person is kept if any duty covers today. For example, a duty from yesterday with a
            // null todate keeps the person, but one whose todate was yesterday does not.
            if (WithDutyOnly)
                resultq = resultq.Where(p => p.personduties.Any(pd => (pd.fromdate <= DateTime.Today) && ((pd.todate == null) || (pd.todate >= DateTime.Today))));

            if (PresentOnly)
                resultq = resultq.Where(p => p.personstate.toareaid != null);

            // GroupingIndex indexes the view model's definitions, or the two defaults when there
            // is no view model, so an index outside that array throws.
            GroupingDef groupingdef = (ViewModel?.GroupingDefs ?? PersonGroupByTreeVM.DefaultGroupingDefs)[GroupingIndex];

            // The key is the whole tuple, so two teams with the same name stay separate groups but
            // sort next to each other. GroupBy keeps the source order, so people within a group
            // stay sorted by name.
            List<IGrouping<(object lgrpkey, string lgrpkeytxt), PersonNode>> grouplist =
                resultq.GroupBy(p => groupingdef.GroupingFunc(p), p => new PersonNode { data = p, tree = this })
                    .OrderBy(g => g.Key.lgrpkeytxt)
                        .ToList();

            List<PersonNode> leaflist = grouplist.SelectMany(grp => grp).ToList();

            // Each group becomes a structure node labelled with its key text, with that group's
            // person leaves as its children.
            List<TreeNodeAnc> nodelist = grouplist.ConvertAll(g => (TreeNodeAnc)new StructureNode { name = g.Key.lgrpkeytxt, children = g.ToList() });

            // The null leaf sits directly under the root, after the groups, and is also added to
            // the leaf list so that it can be checked.
            if (AllowsNull)
            {
                PersonNode nl = new PersonNode { data = null, tree = this };
                nodelist.Add(nl);
                leaflist.Add(nl);
            }

            // There is one expanded root node with the "all" label, and the group nodes are its
            // children.
            Init(new[] { new StructureNode { name = Properties.Labels.Vsichni, children = nodelist, IsExpanded = true } }, leaflist, tree);

            // Checked people who are hidden by a filter or a regrouping lose their check. A null
            // entry is kept only if a null leaf exists, and other entries are matched by
            // KeyEquals.
            if (CheckedItems != null)
                CheckedItems.Remove(ci => !leaves.Any(l => (ci == null) ? l.data == null : ((l.data != null) && ci.KeyEquals(l.data))));
        }
    }

    /// <summary>
    /// A grouping choice. GroupingFunc maps a person to a group key object and the text used both
    /// as the group label and as the sort key.
    /// </summary>
    public class GroupingDef
    {
        public int index { get; set; }
        public string name { get; set; }
        public Func<person, (object lgrpkey, string lgrpkeytxt)> GroupingFunc { get; set; }
    }

    /// <summary>
    /// if &lt;anythingsavesname&gt; is null, setting is not saved
    /// </summary>
    public class PersonGroupByTreeVM
    {
        /// <summary>
        /// Built once, on first use of the type, from resources of Application.Current. Index 0
        /// groups by team. Index 1 groups by person group, and people without one get a null key
        /// and a fallback label.
        /// </summary>
        public static GroupingDef[] DefaultGroupingDefs { get; } = new[]
        {
            new GroupingDef
            {
                index = 0,
                name = (string)Application.Current.FindResource("Label_team"),
                GroupingFunc = p => ((object)p.team, p.team.name)
            },
            new GroupingDef
            {
                index = 1,
                name = (string)Application.Current.Resources["Label_persongroup"],
                GroupingFunc = p => ((object)p.persongroup, p.persongroup?.name ?? Properties.Labels.Nezarazeni)
            },
        };

        readonly string withdutyonlysavename, presentonlysavename, groupingindexsavename, peoplelistsavename;

        public GroupingDef[] GroupingDefs { get; private set; }

        public bool WithDutyOnly { get; set; }
        public bool PresentOnly { get; set; }
        public int GroupingIndex { get; set; }

        public System.Linq.Expressions.Expression<Func<person, bool>> SelectablePeopleFilter { get; set; }

        public SuppressableObservableCollection<person> CheckedPeople { get; }
        /// <summary>
        /// True only when no saved list was loaded and the constructor asked for everything to be
        /// checked in that case.
        /// </summary>
        bool CheckAllSelectables { get; }

        public ICommand SaveCheckboxesCommand { get; }

        public PersonGroupByTreeVM(string awithdutyonlysavename, string apresentonlysavename, string agroupingindexsavename, string apeoplelistsavename, System.Linq.Expressions.Expression<Func<person, bool>> aSelectablePeopleFilter, bool acheckwithdutyonlyifnotsaved, bool acheckpresentonlyifnotsaved, bool acheckallitemsifnotloaded, IEnumerable<GroupingDef> additionalgroupings = null)
        {
            withdutyonlysavename = awithdutyonlysavename;
            presentonlysavename = apresentonlysavename;
            groupingindexsavename = agroupingindexsavename;
            peoplelistsavename = apeoplelistsavename;
            SelectablePeopleFilter = aSelectablePeopleFilter;

            GroupingDefs = DefaultGroupingDefs.Concat(additionalgroupings ?? Enumerable.Empty<GroupingDef>()).ToArray();

            // Writes each setting that has a save name onto the logged-in person's checkbox and
            // int dictionaries, and the checked list by person id, with a null person stored as a
            // null id. Everything is saved in one SaveChanges. The command can run only while
            // someone is logged in.
            SaveCheckboxesCommand = new RelayCommand(() =>
                {
                    int loggedpersonid = (int)App.LoggedPersonId;
                    using (CsbehereDbContext dbctx = new CsbehereDbContext())
                    {
                        person loggedperson = dbctx.persons.Single(p => p.personid == loggedpersonid);
                        if (withdutyonlysavename != null)
                            loggedperson.checkboxes[withdutyonlysavename] = WithDutyOnly;
                        if (presentonlysavename != null)
                            loggedperson.checkboxes[presentonlysavename] = PresentOnly;
                        if (groupingindexsavename != null)
                            loggedperson.ints[groupingindexsavename] = GroupingIndex;
                        if (peoplelistsavename != null)
                            new PersonSettingsSetter(dbctx, (int)App.LoggedPersonId, peoplelistsavename).SetPersons(CheckedPeople.Select(cp => cp?.personid).ToArray());

                        dbctx.SaveChanges();
                    }
                }, () => App.LoggedPersonId != null);

            // All futures are prepared before any value is read, so they are fetched together. A
            // missing saved value falls back to the constructor argument: with no saved withduty
            // value and acheckwithdutyonlyifnotsaved true, WithDutyOnly becomes true.
            // GroupingIndex falls back to 0.
            using (CsbehereDbContext dbctx = new CsbehereDbContext())
            {
                FuturePersonStructValues<bool> pcf = CSBeHereFutures.PreparePersonCheckboxes(dbctx, App.LoggedPersonId, new[] { withdutyonlysavename, presentonlysavename }.WhereNotNull().ToArray());
                FuturePersonStructValue<int> groupingindexfuture = (groupingindexsavename == null) ? null : CSBeHereFutures.PreparePersonInt(dbctx, App.LoggedPersonId, groupingindexsavename);
                FuturePersonSettingsList_Nulling<person> checkedpeoplefuture = (peoplelistsavename == null) ? null : CSBeHereFutures.PersonSettingsPersonList(dbctx, App.LoggedPersonId, peoplelistsavename).Future_Null();

                WithDutyOnly = ((withdutyonlysavename != null) ? pcf[withdutyonlysavename] : null) ?? acheckwithdutyonlyifnotsaved;
                PresentOnly = ((presentonlysavename != null) ? pcf[presentonlysavename] : null) ?? acheckpresentonlyifnotsaved;
                GroupingIndex = groupingindexfuture?.Value() ?? 0;
                // Any loaded list, even an empty one, is used as it stands and turns off checking
                // all. Only a missing list, or no save name, lets the argument decide.
                if ((checkedpeoplefuture == null) || (checkedpeoplefuture.Value() == null))
                {
                    CheckedPeople = new SuppressableObservableCollection<person>();
                    CheckAllSelectables = acheckallitemsifnotloaded;
                }
                else
                {
                    CheckedPeople = new SuppressableObservableCollection<person>(checkedpeoplefuture.Value());
                    CheckAllSelectables = false;
                }
            }
        }

        /// <summary>
        /// This is maybe a bit hack - it should be here, because we don't want to create tree when CheckedPeople cannot be filled (CheckAllSelectables reqires Selectable items)
        /// </summary>
        internal void PeopleListCreated(IEnumerable<person> peoplelist)
        {
            // Add notifications are held back while the loop fills the collection and are raised
            // once afterwards through FireChangedEvents. The check above throws if anything is
            // already checked.
            if (CheckAllSelectables)
            {
                if (CheckedPeople.Any())
                    throw new InvalidOperationException("attempt to check all, when already anything checked (because loaded?!)");
                CheckedPeople.SuppressChangedEvents(System.Collections.Specialized.NotifyCollectionChangedAction.Add);
                foreach (person p in peoplelist)
                    CheckedPeople.Add(p);
                CheckedPeople.FireChangedEvents();
            }
        }
    }
}
