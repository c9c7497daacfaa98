/*
 * Provides the base for view models that edit one entity in a database context, in create, edit or
 * duplicate mode. The static factories build a getter delegate that gets the entity through the
 * factory type F. They then construct the concrete view model by reflection, and its constructor
 * runs the getter. Save-and-new and refresh replace the open document with a freshly built view
 * model of the same type, which takes over Editable and gets the old one passed to CopyOnSave.
 */
using System;
using System.Windows.Input;
using System.Collections.Generic;
using System.Windows;
using Csbehere.Main;
using Lantavex.UI.Desktop;
using Lantavex.Entity;
using Csbehere.commoncs;
using JalnoTro;
using Lantavex.UI;
using Lantavex.Base;
using Lantavex.UI.Generic;

namespace Csbehere.Modules
{
    public abstract class ItemVMPreBaseNew<T, F> : DBBasedVM_WithNotifications where T : IKeyEquatable<T> where F : IEntityFactory<T>, new()
    {
        public RelayCommand<Object> _addAnotherItem;

        public bool Editable { get; set; } //může se uživatel pokusit editovat data?
        public bool IsNew { get; private set; }

        public bool FocusMainControl { get { return true; } set {
                RaisePropertyChanged(nameof(FocusMainControl));
            } 
        } //z nějakého důvodu se focusuje vždy viditelný prvek

        /// <summary>
        /// The getter receives the context inherited from the base view model, so the item is found
        /// in, or registered with, the context this view model works with.
        /// </summary>
        protected ItemVMPreBaseNew(Func<CsbehereDbContext, (T item, bool isnew)> itemgetter) : base()
        {
            (CurrentItem,IsNew) = itemgetter(dbctx);
        }

        public static ItemVMPreBaseNew<T,F> CreateForCreate(Type VM)
        {
            var ctx = new Func<CsbehereDbContext, (T item, bool isnew)>(dbctx => (new F().CreateAndRegisterNew(dbctx), true));

            // VM must be a concrete subclass with a public constructor that takes the getter
            // delegate. Exceptions from that constructor, including those thrown by the getter,
            // arrive wrapped in TargetInvocationException.
            var acreated = Activator.CreateInstance(VM, new object[] { ctx });
            if (acreated == null) throw new Exception("Cound not create view model " + VM.Name + " for creating!");
            return (ItemVMPreBaseNew<T,F>)acreated;
        }

        public static ItemVMPreBaseNew<T,F> CreateForEdit(Type VM, T v)
        {
            // v is handed to FindInContext together with the new view model's context, and isnew
            // is false, so the view model starts in edit mode.
            var ctx = new Func<CsbehereDbContext, (T item, bool isnew)>(dbctx => (new F().FindInContext(dbctx, v), false));

            var acreated = Activator.CreateInstance(VM, new object[] { ctx });
            if (acreated == null) throw new Exception("Cound not create view model " + VM.Name + " for editing!");
            return (ItemVMPreBaseNew<T,F>)acreated;
        }

        public static ItemVMPreBaseNew<T,F> CreateForDuplicate(Type VM, T v)
        {
            // Like creating, but the new entity is built from v, and IsNew starts as true.
            var ctx = new Func<CsbehereDbContext, (T item, bool isnew)>(dbctx => (new F().CreateAndRegisterDuplicate(dbctx, v), true));

            var acreated = Activator.CreateInstance(VM, new object[] { ctx });
            if (acreated == null) throw new Exception("Cound not create view model " + VM.Name + " for duplicating!");
            return (ItemVMPreBaseNew<T,F>)acreated;
        }

        public T CurrentItem { get; }

        //pokud uložení selže, nezmění se VM
        public RelayCommand<Object> SaveAddAnotherItem
        {
            get
            {
                // Built once and cached. After a successful save, the document is replaced by a
                // fresh create-mode view model of the same concrete type.
                return _addAnotherItem ?? (_addAnotherItem = new RelayCommand<Object>(o => {
                    if(PrepareUIAndSaveChanges())
                    {
                        var newvm = CreateForCreate(GetType());
                        Rebuild(newvm);
                    }
                }));
            }
        }

        protected override bool CanSave()
        {
                // Saving also needs Editable, which defaults to false unless a caller sets it or
                // Rebuild copies it over.
                return base.CanSave() && Editable;
        }

        protected override bool Save()
        {
            if (base.Save())
            {
                // Cleared only after a successful save; from then on the refresh command can run.
                IsNew = false;
                return true;
            }
            else
                return false;
        }

        protected virtual void Rebuild(ItemVMPreBaseNew<T, F> copy)
        {
            copy.Editable = this.Editable;
            copy.CopyOnSave(this);
            DocumentManager.ReplaceDocumentContent(this, copy);
            // The replacement view model may differ in IsNew, so the window's context buttons are
            // rebuilt after the swap.
            Main.MainWindow.RefreshContextButtons();
        }

        protected void RefreshMyself()
        {
            ItemVMPreBaseNew<T, F> refreshed;
            try
            {
                // Reloads CurrentItem through a fresh view model. An ItemNotFoundException from
                // the lookup comes wrapped by the reflective constructor call. In that case the
                // user is told the item was probably deleted, and this view model stays in place.
                refreshed = CreateForEdit(GetType(), CurrentItem);
            }catch(System.Reflection.TargetInvocationException tex) when ((tex.InnerException as ItemNotFoundException) != null)
            {
                MessageBox.Show("Aktualizace není možná - aktuálně zobrazený prvek už nebyl nalezen. Zřejmě jej někdo smazal.");
                return;
            }
            Rebuild(refreshed);
        }

        protected override void CreateContextButtons(List<ButtonData> list)
        {
            base.CreateContextButtons(list);
            // Right after Save-and-close, which the base adds last; offered for a new item only.
            list.Add(new ButtonData() { Command = SaveAddAnotherItem, Key = Key.N, Label = Csbehere.Properties.Labels.UlozitANovy, Drawing = (System.Windows.Media.Drawing)Application.Current.FindResource("DG_New"), Modifiers = ModifierKeys.Control, IsVisible = IsNew });
            // Refresh can run only for saved items, since a new item has nothing to look up again.
            list.Add(new ButtonData()
            {
                Command = new RelayCommand<Object>(o => {
                    RefreshMyself();
                }, o => !IsNew),
                Label = "Aktualizovat",
                Drawing = (System.Windows.Media.Drawing)Application.Current.FindResource("DG_Refresh"),
                Key = Key.F5,
            });
        }
    }
}
