using System;
using System.Collections.Generic;
using System.Windows;
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;

namespace Csbehere.Modules
{
    /// <summary>
    /// A view model whose saves are announced (ContextSaved) and whose document asks about
    /// unsaved changes before it closes.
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

        protected override bool Save()
        {
            if (!base.Save()) return false;
            ContextSaved?.Invoke(this, EventArgs.Empty);
            return true;
        }

        private RelayCommand<object> _saveAndCloseCommand;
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
                Command = SaveAndCloseCommand,
                Label = "Uložit a zavřít",
                Drawing = (System.Windows.Media.Drawing)Application.Current.FindResource("DG_Save"),
            });
        }

        public virtual string TitleForSaveChangesDialog => TabTitle;

        /// <summary>
        /// Nothing changed: it closes; changes that may be saved: a save makes it closable; otherwise not.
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
