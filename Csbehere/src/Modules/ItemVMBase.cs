using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using JalnoTro;
using Lantavex.Entity;
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;

namespace Csbehere.Modules
{
    /// <summary>
    /// Editor of one item of T in this view model's own context: shown, edited, inserted or cloned.
    /// </summary>
    public abstract class ItemVMBase<T> : DBBasedVM_WithNotifications, IItemVM<T> where T : class, IKeyEquatable<T>, new()
    {
        private ItemEditorState _editorState = ItemEditorState.Uninitialized;
        public ItemEditorState EditorState
        {
            get { return _editorState; }
            private set
            {
                if (SetProperty(ref _editorState, value))
                {
                    RaisePropertyChanged(nameof(IsNew));
                    RaisePropertyChanged(nameof(Editable));
                }
            }
        }

        public bool IsNew => EditorState == ItemEditorState.Inserting;
        public bool Editable => EditorState == ItemEditorState.Editing || EditorState == ItemEditorState.Inserting;

        private T _currentItem;
        public T CurrentItem
        {
            get { return _currentItem; }
            set { DoSetCurrentItem(value); }
        }

        /// <summary>
        /// Follows the item's own changes, so that the title stays current.
        /// </summary>
        protected virtual void DoSetCurrentItem(T value)
        {
            if (_currentItem is INotifyPropertyChanged oldi) oldi.PropertyChanged -= CurrentItemPropertyChanged;
            _currentItem = value;
            if (_currentItem is INotifyPropertyChanged newi) newi.PropertyChanged += CurrentItemPropertyChanged;
            RaisePropertyChanged(nameof(CurrentItem));
            RaisePropertyChanged(nameof(TabTitle));
        }

        protected virtual void CurrentItemPropertyChanged(object sender, PropertyChangedEventArgs e) => RaisePropertyChanged(nameof(TabTitle));

        /// <summary>
        /// A new item, added to this view model's context.
        /// </summary>
        protected virtual T CreateNewItem()
        {
            var item = new T();
            dbctx.Set<T>().Add(item);
            return item;
        }

        /// <summary>
        /// The item with the same key, loaded into this view model's context; null when it is gone.
        /// </summary>
        protected virtual T TryGetItemForEdit(T a) => dbctx.Set<T>().SingleOrDefault(a.GetKeyComparer());

        public bool Contains(T item) => CurrentItem != null && CurrentItem.KeyEquals(item);

        public void InitEdit(T item, bool editing)
        {
            CurrentItem = TryGetItemForEdit(item) ?? throw new ItemNotFoundException("Položka už neexistuje, zřejmě ji někdo smazal.");
            EditorState = editing ? ItemEditorState.Editing : ItemEditorState.Viewing;
        }

        public void InitInsert()
        {
            CurrentItem = CreateNewItem();
            EditorState = ItemEditorState.Inserting;
        }

        /// <summary>
        /// A new item with the values of the given one (its key left to the database).
        /// </summary>
        public void InitClone(T tobecloned)
        {
            var original = dbctx.Set<T>().AsNoTracking().Single(tobecloned.GetKeyComparer());
            var item = CreateNewItem();
            var entry = dbctx.Entry(item);
            entry.CurrentValues.SetValues(original);
            var keys = ((IObjectContextAdapter)dbctx).ObjectContext.CreateObjectSet<T>().EntitySet.ElementType.KeyMembers;
            foreach (var k in keys)
            {
                var prop = entry.Property(k.Name);
                prop.CurrentValue = Activator.CreateInstance(prop.CurrentValue.GetType());
            }
            CurrentItem = item;
            EditorState = ItemEditorState.Inserting;
        }

        protected override bool CanSave() => base.CanSave() && Editable;

        /// <summary>
        /// A saved new item is from then on edited.
        /// </summary>
        protected override bool Save()
        {
            if (!base.Save()) return false;
            if (EditorState == ItemEditorState.Inserting) EditorState = ItemEditorState.Editing;
            RaisePropertyChanged(nameof(TabTitle));
            return true;
        }

        private RelayCommand<object> _addAnotherItem;

        /// <summary>
        /// Saves, then puts an editor of a new item in this document's place.
        /// </summary>
        public RelayCommand<object> SaveAddAnotherItem => _addAnotherItem ?? (_addAnotherItem = new RelayCommand<object>(o =>
        {
            if (!PrepareUIAndSaveChanges()) return;
            var next = (ItemVMBase<T>)Activator.CreateInstance(GetType(), true);
            next.InitInsert();
            next.CopyOnSave(this);
            DocumentManager.ReplaceDocumentContent(this, next);
            Main.MainWindow.RefreshContextButtons();
        }, o => CanSave()));
    }
}
