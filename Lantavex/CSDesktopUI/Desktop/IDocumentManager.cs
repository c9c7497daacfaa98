using System;
using System.Collections.Generic;
using System.Windows;

namespace Lantavex.UI.Desktop
{
    /// <summary>
    /// The shell window that holds the documents (views) and opens, selects and closes them.
    /// </summary>
    public interface IDocumentManager
    {
        /// <summary>
        /// Selects the first open document of type T that f accepts (any when f is null), after running
        /// doBeforeGoTo on it; returns null when none is open.
        /// </summary>
        T TrySelectDocument<T>(Func<T, bool> f, Action<T> doBeforeGoTo) where T : FrameworkElement;

        /// <summary>
        /// Opens a new document built by c, as module righttype (whose access rights apply).
        /// </summary>
        T CreateDocument<T>(Type righttype, Func<T> c) where T : FrameworkElement;

        IEnumerable<IDocumentInfo> GetDocuments();
        void CloseDocument(IDocumentInfo di);

        /// <summary>
        /// Closes without asking the view model.
        /// </summary>
        void ForceCloseDocument(IDocumentInfo di);
    }
}
