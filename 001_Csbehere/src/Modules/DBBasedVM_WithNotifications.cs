using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Lantavex.Entity;
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;

namespace Csbehere.Modules
{
    /// <summary>
    /// A view model that saves its context as a whole: validate, write in one transaction whose
    /// entity notifications go out on commit, tell listeners it was saved.
    /// </summary>
    public abstract class DBBasedVM_WithNotifications : DBBasedVM, ICanClose, INotifyContextSaved
    {
        /// <summary>
        /// Raised after every successful save (also of the view models that copy this one's).
        /// </summary>
        public event EventHandler ContextSaved;

        /// <summary>
        /// Takes over the listeners of the view model this one replaces.
        /// </summary>
        public void CopyOnSave(DBBasedVM_WithNotifications other) => ContextSaved += other.ContextSaved;

        /// <summary>
        /// Whether the context holds changes that a save would write.
        /// </summary>
        public virtual bool HasChanges
        {
            get
            {
                dbctx.ChangeTracker.DetectChanges();
                return dbctx.ChangeTracker.HasChanges();
            }
        }

        protected virtual bool CanSave() => true;

        /// <summary>
        /// Validates, then writes; false when validation refused or nothing could be written.
        /// </summary>
        protected virtual bool Save()
        {
            if (!CanSave() || !Validate()) return false;
            if (!InternalSave()) return false;
            ContextSaved?.Invoke(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Writes the context; the context validates the entities first and announces the changes.
        /// </summary>
        protected virtual bool InternalSave()
        {
            dbctx.SaveChanges();
            return true;
        }

        /// <summary>
        /// Ends pending edits of the focused control, then saves; errors of the database are shown.
        /// </summary>
        public bool PrepareUIAndSaveChanges()
        {
            if (Keyboard.FocusedElement is UIElement fe)
                fe.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            try
            {
                return Save();
            }
            catch (DbEntityValidationException ex)
            {
                MessageBox.Show(string.Join(Environment.NewLine, ex.EntityValidationErrors.SelectMany(e => e.ValidationErrors).Select(e => e.PropertyName + ": " + e.ErrorMessage)), "Uložení selhalo", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            catch (ContextValidationException ex)
            {
                MessageBox.Show(ex.Message, "Uložení selhalo", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
        }

        private RelayCommand<object> _saveCommand, _saveAndCloseCommand;
        public RelayCommand<object> SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand<object>(o => PrepareUIAndSaveChanges(), o => CanSave()));
        public RelayCommand<object> SaveAndCloseCommand => _saveAndCloseCommand ?? (_saveAndCloseCommand = new RelayCommand<object>(o =>
        {
            if (PrepareUIAndSaveChanges())
                DocumentManager.CloseDocumentsByVM<DBBasedVM_WithNotifications>(vm => vm == this);
        }, o => CanSave()));

        protected override void CreateContextButtons(List<ButtonData> list)
        {
            base.CreateContextButtons(list);
            list.Add(new ButtonData
            {
                Command = SaveCommand,
                Label = "Uložit",
                Drawing = (System.Windows.Media.Drawing)Application.Current.FindResource("DG_Save"),
                Key = Key.S,
                Modifiers = ModifierKeys.Control,
                HasFeedBack = true,
            });
            list.Add(new ButtonData
            {
                Command = SaveAndCloseCommand,
                Label = "Uložit a zavřít",
                Drawing = (System.Windows.Media.Drawing)Application.Current.FindResource("DG_Save"),
            });
        }

        public virtual string TitleForSaveChangesDialog => TabTitle;

        /// <summary>
        /// Nothing changed: it closes; changes that validate: a save makes it closable; otherwise not.
        /// </summary>
        public virtual CanCloseState CanClose()
        {
            if (!HasChanges) return CanCloseState.YesClosing;
            return CanSave() ? CanCloseState.YesSaved : CanCloseState.NoUnsaved;
        }

        /// <summary>
        /// Asks about unsaved changes: Yes saves (closing only if that worked), No drops them,
        /// Cancel keeps the document.
        /// </summary>
        public virtual CanCloseState InternalCanClose()
        {
            if (!HasChanges) return CanCloseState.Accepted;
            switch (MessageBox.Show("Uložit změny v „" + TitleForSaveChangesDialog + "“?", "Neuložené změny", MessageBoxButton.YesNoCancel, MessageBoxImage.Question))
            {
                case MessageBoxResult.Yes: return PrepareUIAndSaveChanges() ? CanCloseState.Accepted : CanCloseState.Cancelled;
                case MessageBoxResult.No: return CanCloseState.Accepted;
                default: return CanCloseState.Cancelled;
            }
        }

        public bool AskIfCanClose() => InternalCanClose() != CanCloseState.Cancelled;

        public void Save_MakeClosable() => PrepareUIAndSaveChanges();
    }
}
