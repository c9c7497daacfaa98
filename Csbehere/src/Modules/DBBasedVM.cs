using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using JalnoTro;
using Lantavex.Base;
using Lantavex.Entity;
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;

namespace Csbehere.Modules
{
    /// <summary>
    /// A view model that works in its own database context, for as long as its document is open,
    /// and saves that context as a whole: validate, then write.
    /// </summary>
    public abstract class DBBasedVM : VMBase, IHasContextButtons, IDisposable, IModuleWithAccessControl
    {
        protected internal readonly CsbehereDbContext dbctx = new CsbehereDbContext();

        public virtual string TabTitle => null;

        /// <summary>
        /// Built once per view model, so the shell shows the same buttons each time.
        /// </summary>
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
            list.Add(new ButtonData
            {
                Command = SaveCommand,
                Label = "Uložit",
                Drawing = (System.Windows.Media.Drawing)Application.Current.FindResource("DG_Save"),
                Key = Key.S,
                Modifiers = ModifierKeys.Control,
                HasFeedBack = true,
            });
        }

        /// <summary>
        /// Checks the data before it is saved; false keeps it unsaved (the check tells the user why).
        /// </summary>
        protected virtual bool Validate() => true;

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

        /// <summary>
        /// A module held read-only ("Jen čtení", no full level) saves nothing.
        /// </summary>
        public IEnumerable<short> AccessLevels { set { readOnly = !value.Contains(AccessLevelNames.Full); } }
        private bool readOnly;

        protected virtual bool CanSave() => !readOnly;

        /// <summary>
        /// Validates, then writes; false when validation refused or nothing could be written.
        /// </summary>
        protected virtual bool Save() => CanSave() && Validate() && InternalSave();

        /// <summary>
        /// Writes the context; the context validates the entities first and announces the changes.
        /// </summary>
        protected virtual bool InternalSave()
        {
            dbctx.SaveChanges();
            return true;
        }

        /// <summary>
        /// Ends pending edits of the focused control, then saves; errors of the data are shown.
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

        private RelayCommand<object> _saveCommand;
        public RelayCommand<object> SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand<object>(o => PrepareUIAndSaveChanges(), o => CanSave()));

        public virtual void Dispose() => dbctx.Dispose();
    }
}
