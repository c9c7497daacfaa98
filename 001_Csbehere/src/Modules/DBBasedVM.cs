using System;
using System.Collections.Generic;
using JalnoTro;
using Lantavex.Base;
using Lantavex.UI.Desktop;

namespace Csbehere.Modules
{
    /// <summary>
    /// A view model that works in its own database context, for as long as its document is open.
    /// </summary>
    public abstract class DBBasedVM : VMBase, IHasContextButtons, IDisposable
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

        protected virtual void CreateContextButtons(List<ButtonData> list) { }

        /// <summary>
        /// Checks the data before it is saved; false keeps it unsaved (the check tells the user why).
        /// </summary>
        protected virtual bool Validate() => true;

        public virtual void Dispose() => dbctx.Dispose();
    }
}
