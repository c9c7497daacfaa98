using System;
using System.Collections.Generic;
using System.Windows.Controls;
using JalnoTro;
using Lantavex.Entity;
using Lantavex.UI.Desktop;

namespace Csbehere.Modules
{
    /// <summary>
    /// List module whose editors (VM) take the item getter of their factory (F), and whose delete
    /// warning answers with a CanDeleteResult that the removal then reads (e.g. to remove dependants).
    /// </summary>
    public abstract class TableVMBaseNew<T, F, V, VM, TCanDelete> : TableVMBaseAnc_Comparable<T>
        where T : class, IKeyEquatable<T>, new()
        where F : IEntityFactory<T>, new()
        where V : UserControlBase, new()
        where VM : ItemVMPreBaseNew<T, F>
        where TCanDelete : CanDeleteResult
    {
        protected TableVMBaseNew() { }

        protected TableVMBaseNew(DataGrid maingrid) : base(maingrid) { }

        /// <summary>
        /// Asks before deleting; its answer decides whether and how the items are removed.
        /// </summary>
        protected new abstract TCanDelete DeleteWarning();

        protected internal override void DeleteSelected()
        {
            var items = SelectedItemsTyped;
            if (items.Count == 0 || !CanDelete) return;
            var candelete = DeleteWarning();
            if (candelete == null || !candelete.CanDelete) return;
            RemoveFromDB(ctx => RemoveItemsFromDB(ctx, items, candelete));
            ApplyRemovedItems(items);
        }

        protected virtual void RemoveItemsFromDB(CsbehereDbContext ctx, List<T> items, TCanDelete candelete) => base.RemoveItemsFromDB(ctx, items);

        protected override IItemVM<T> CreateVM() => throw new NotSupportedException("Editors of this list are opened by their factory.");

        protected override void FindOrCreateView(Func<IItemVM<T>, bool> finder, Action<IItemVM<T>> foundinitializer, Func<IItemVM<T>> notfoundcreator) =>
            throw new NotSupportedException("Editors of this list are opened by their factory.");

        internal override bool HasItemEditor => true;

        /// <summary>
        /// A saved editor refreshes the list; a new or copied item is editable, an existing one as CanEditSpecific says.
        /// </summary>
        private ItemVMPreBaseNew<T, F> Watch(ItemVMPreBaseNew<T, F> vm, bool editable)
        {
            vm.Editable = editable;
            vm.ContextSaved += (s, e) => RefreshData();
            return vm;
        }

        protected internal override void OpenNew() =>
            DocumentManager.FindOrCreateDocument_EDC<V, ItemVMPreBaseNew<T, F>>(() => Watch(ItemVMPreBaseNew<T, F>.CreateForCreate(typeof(VM)), true));

        protected internal override void OpenItem(T item) =>
            DocumentManager.FindOrCreateDocument_EDC<V, ItemVMPreBaseNew<T, F>>(vm => !vm.IsNew && vm.CurrentItem.KeyEquals(item), null,
                () => Watch(ItemVMPreBaseNew<T, F>.CreateForEdit(typeof(VM), item), CanEditSpecific(item)));

        protected internal override void OpenClone(T item) =>
            DocumentManager.FindOrCreateDocument_EDC<V, ItemVMPreBaseNew<T, F>>(() => Watch(ItemVMPreBaseNew<T, F>.CreateForDuplicate(typeof(VM), item), true));
    }
}
