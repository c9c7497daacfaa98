using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Transactions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JalnoTro;
using Lantavex.Base;
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;

namespace Csbehere.Modules
{
    /// <summary>
    /// A list module: the items of one kind in a grid, with new, edit, clone, delete and refresh.
    /// Each item opens in its own editor document. A person who holds the module read-only
    /// ("Jen čtení", no full level) gets no insert, delete or edit.
    /// </summary>
    public abstract class TableVMBaseAnc<ItemClass> : VMBase, IHasContextButtons, IRefreshable, IModuleWithAccessControl where ItemClass : class, new()
    {
        // Held as object so that the class loads where no WPF is present (the non-visual tests).
        private readonly object grid;
        protected DataGrid maingrid => (DataGrid)grid;

        protected TableVMBaseAnc() { }

        protected TableVMBaseAnc(DataGrid amaingrid) : this()
        {
            grid = amaingrid;
            if (maingrid != null)
            {
                maingrid.SelectionChanged += (s, e) => { RaisePropertyChanged(nameof(SelectedItems)); CommandManager.InvalidateRequerySuggested(); };
                maingrid.MouseDoubleClick += (s, e) => { if (HasItemEditor && maingrid.SelectedItem is ItemClass i) OpenItem(i); };
            }
        }

        protected abstract string GenericTitle { get; }
        public string TabTitle => GenericTitle;

        private ObservableCollection<ItemClass> _items;
        /// <summary>
        /// Loaded on first use, once the list's own constructor has set what its FillItems reads (e.g. a date range).
        /// </summary>
        public ObservableCollection<ItemClass> Items
        {
            get { if (_items == null) RefreshData(); return _items; }
            set { SetProperty(ref _items, value); }
        }

        private IList _selectedItems;
        /// <summary>
        /// The grid's selection, or the one a binding sets.
        /// </summary>
        public IList SelectedItems
        {
            get { return maingrid?.SelectedItems ?? _selectedItems ?? new List<ItemClass>(); }
            set { SetProperty(ref _selectedItems, value); }
        }

        public List<ItemClass> SelectedItemsTyped => SelectedItems.OfType<ItemClass>().ToList();

        protected abstract void FillItems();

        public void RefreshData()
        {
            FillItems();
            RaisePropertyChanged(nameof(Items));
        }

        public void Refresh() => RefreshData();

        protected void OnPropertyChanged(string propertyName) => RaisePropertyChanged(propertyName);

        /// <summary>
        /// The editor of an item; a list without editors (HasItemEditor false) has none.
        /// </summary>
        protected virtual IItemVM<ItemClass> CreateVM() => throw new NotSupportedException("This list has no item editor.");

        protected virtual void FindOrCreateView(Func<IItemVM<ItemClass>, bool> finder, Action<IItemVM<ItemClass>> foundinitializer, Func<IItemVM<ItemClass>> notfoundcreator) =>
            throw new NotSupportedException("This list has no item editor.");

        public IEnumerable<short> AccessLevels { set { ReadOnly = !value.Contains(AccessLevelNames.Full); } }
        protected bool ReadOnly { get; private set; }

        /// <summary>
        /// A list whose base opens no item editor (TableVMBase and TableVMBaseNew do) offers no Open.
        /// </summary>
        internal virtual bool HasItemEditor => false;
        internal virtual bool CanInsert => !ReadOnly;
        internal virtual bool CanDelete => !ReadOnly && SelectedItemsTyped.Count > 0;
        internal virtual bool CanEditSpecific(ItemClass item) => !ReadOnly;

        /// <summary>
        /// A saved editor refreshes the list.
        /// </summary>
        private IItemVM<ItemClass> Watch(IItemVM<ItemClass> vm)
        {
            if (vm is DBBasedVM_WithNotifications n) n.ContextSaved += (s, e) => RefreshData();
            return vm;
        }

        protected internal virtual void OpenNew() =>
            FindOrCreateView(vm => false, null, () => { var vm = Watch(CreateVM()); vm.InitInsert(); return vm; });

        protected internal virtual void OpenItem(ItemClass item) =>
            FindOrCreateView(vm => vm.Contains(item), null, () => { var vm = Watch(CreateVM()); vm.InitEdit(item, CanEditSpecific(item)); return vm; });

        protected internal virtual void OpenClone(ItemClass item) =>
            FindOrCreateView(vm => false, null, () => { var vm = Watch(CreateVM()); vm.InitClone(item); return vm; });

        /// <summary>
        /// Asks before deleting; the default asks DeleteCheck about the selection.
        /// </summary>
        protected virtual bool DeleteWarning() => DeleteCheck(SelectedItemsTyped);

        protected virtual bool DeleteCheck(IEnumerable<ItemClass> items) =>
            MessageBox.Show(string.Format("Opravdu odstranit {0} položek?", items.Count()), "Odstranění", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes;

        /// <summary>
        /// Deletes the selected items once the warning allows it.
        /// </summary>
        protected internal virtual void DeleteSelected()
        {
            var items = SelectedItemsTyped;
            if (items.Count == 0 || !CanDelete || !DeleteWarning()) return;
            RemoveFromDB(ctx => RemoveItemsFromDB(ctx, items));
            ApplyRemovedItems(items);
        }

        /// <summary>
        /// All removals of one delete succeed or fail together.
        /// </summary>
        protected void RemoveFromDB(Action<CsbehereDbContext> remover)
        {
            using (var scope = new TransactionScope())
            using (var ctx = new CsbehereDbContext())
            {
                remover(ctx);
                ctx.SaveChanges();
                scope.Complete();
            }
        }

        protected virtual void RemoveItemsFromDB(CsbehereDbContext ctx, List<ItemClass> items)
        {
            foreach (var i in items)
            {
                ctx.Set<ItemClass>().Attach(i);
                ctx.Set<ItemClass>().Remove(i);
            }
        }

        protected virtual void ApplyRemovedItems(IEnumerable<ItemClass> items)
        {
            foreach (var i in items.ToList()) Items?.Remove(i);
        }

        /// <summary>
        /// Selects the first item the predicate accepts.
        /// </summary>
        protected void SelectItem(Func<ItemClass, bool> predicate)
        {
            var item = Items?.FirstOrDefault(predicate);
            if (item == null || maingrid == null) return;
            maingrid.SelectedItem = item;
            maingrid.ScrollIntoView(item);
        }

        private List<ButtonData> contextButtons;
        public virtual IEnumerable<ButtonData> ContextButtons
        {
            get
            {
                if (contextButtons == null)
                {
                    contextButtons = new List<ButtonData>();
                    CreateContextButtons(contextButtons);
                }
                return contextButtons;
            }
        }

        protected virtual void CreateContextButtons(List<ButtonData> list)
        {
            list.Add(new ButtonData { Label = "Nový", Command = new RelayCommand(OpenNew, () => CanInsert), Drawing = (System.Windows.Media.Drawing)Application.Current.FindResource("DG_New"), Key = Key.Insert });
            list.Add(new ButtonData { Label = "Otevřít", Command = new RelayCommand(() => OpenItem(SelectedItemsTyped.First()), () => HasItemEditor && SelectedItemsTyped.Count == 1), Key = Key.Enter });
            list.Add(new ButtonData { Label = "Kopírovat", Command = new RelayCommand(() => OpenClone(SelectedItemsTyped.First()), () => CanInsert && SelectedItemsTyped.Count == 1) });
            list.Add(new ButtonData { Label = "Odstranit", Command = new RelayCommand(DeleteSelected, () => CanDelete), Key = Key.Delete });
            list.Add(new ButtonData { Label = "Aktualizovat", Command = new RelayCommand(RefreshData), Drawing = (System.Windows.Media.Drawing)Application.Current.FindResource("DG_Refresh"), Key = Key.F5 });
        }
    }
}
