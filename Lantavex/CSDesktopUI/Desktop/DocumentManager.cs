using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Lantavex.UI.Desktop
{
    /// <summary>
    /// Opens views as documents of the shell, reusing an open one where it fits.
    /// _DDC: the view makes its own DataContext; _EDC: the DataContext (view model) is made by the caller.
    /// </summary>
    public static class DocumentManager
    {
        private static IDocumentManager _manager;

        public static void Init(IDocumentManager manager) => _manager = manager;

        private static IDocumentManager Manager => _manager ?? throw new InvalidOperationException("DocumentManager.Init was not called");

        private static object VMOf(IDocumentInfo di) => (di.Content as FrameworkElement)?.DataContext;

        /// <summary>
        /// Selects the open document of exactly this view type, or opens a new one.
        /// </summary>
        public static FrameworkElement FindOrCreateDocument_DDC(Type view)
        {
            return Manager.TrySelectDocument<FrameworkElement>(fe => fe.GetType() == view, null)
                ?? Manager.CreateDocument(view, () => (FrameworkElement)Activator.CreateInstance(view));
        }

        /// <summary>
        /// Selects the open TV document or opens a new one; init runs on it in both cases.
        /// </summary>
        public static TV FindOrCreateDocument_DDC<TV>(Action<TV> init = null) where TV : FrameworkElement, new()
        {
            var doc = Manager.TrySelectDocument<TV>(null, init);
            if (doc != null) return doc;
            doc = Manager.CreateDocument(typeof(TV), () => new TV());
            init?.Invoke(doc);
            return doc;
        }

        /// <summary>
        /// Selects the open TV document whose view model finder accepts (any when finder is null) or opens a new
        /// one; init runs on its view model in both cases.
        /// </summary>
        public static TV FindOrCreateDocument_DDC<TV, TVM>(Func<TVM, bool> finder, Action<TVM> init) where TV : FrameworkElement, new() where TVM : class
        {
            var doc = Manager.TrySelectDocument<TV>(v => v.DataContext is TVM vm && (finder == null || finder(vm)), v => init?.Invoke((TVM)v.DataContext));
            if (doc != null) return doc;
            doc = Manager.CreateDocument(typeof(TV), () => new TV());
            init?.Invoke(doc.DataContext as TVM);
            return doc;
        }

        /// <summary>
        /// Selects the open TV document whose view model finder accepts (running foundinitializer on it), or opens a
        /// new TV with the view model from creator.
        /// </summary>
        public static TV FindOrCreateDocument_EDC<TV, TVM>(Func<TVM, bool> finder, Action<TVM> foundinitializer, Func<TVM> creator) where TV : FrameworkElement, new() where TVM : class
        {
            var doc = Manager.TrySelectDocument<TV>(v => v.DataContext is TVM vm && finder(vm), v => foundinitializer?.Invoke((TVM)v.DataContext));
            return doc ?? Manager.CreateDocument(typeof(TV), () => new TV { DataContext = creator() });
        }

        /// <summary>
        /// Without a finder no open document can match: a new TV opens with the view model from creator.
        /// </summary>
        public static TV FindOrCreateDocument_EDC<TV, TVM>(Func<TVM> creator) where TV : FrameworkElement, new() where TVM : class
        {
            return Manager.CreateDocument(typeof(TV), () => new TV { DataContext = creator() });
        }

        /// <summary>
        /// The document showing oldVm shows newVm instead.
        /// </summary>
        public static void ReplaceDocumentContent(object oldVm, object newVm)
        {
            var di = Manager.GetDocuments().Single(d => ReferenceEquals(VMOf(d), oldVm));
            ((FrameworkElement)di.Content).DataContext = newVm;
        }

        public static string GetTitleOfDocumentWithVM(object vm) => Manager.GetDocuments().First(d => ReferenceEquals(VMOf(d), vm)).Title;

        public static void CloseDocumentsByVM<TVM>(Func<TVM, bool> predicate) where TVM : class
        {
            foreach (var di in Manager.GetDocuments().Where(d => VMOf(d) is TVM vm && predicate(vm)).ToList())
                Manager.CloseDocument(di);
        }

        public static IEnumerable<TVM> GetDocumentsWithVMClass<TVM>() where TVM : class => Manager.GetDocuments().Select(VMOf).OfType<TVM>().ToList();
    }
}
