// ReSharper disable RedundantUsingDirective

using Lantavex.Base;
using Lantavex.Base.Annotations;
using Lantavex.UI.Desktop;
using Lantavex.UI.Desktop.MainWindow;
using Lantavex.UI.Generic;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Csbehere.commoncs;
using Csbehere.Utils;
using JalnoTro;
using AvalonDock = Xceed.Wpf.AvalonDock;

namespace Csbehere.Main
{
    public sealed partial class MainWindow : INotifyPropertyChanged, IDocumentManager
    {
        /// <summary>
        /// Set by the constructor; Instance throws until a MainWindow has been constructed, so
        /// static helpers such as AddTab or GetLayoutDocuments must not run before then.
        /// </summary>
        private static MainWindow _mainWindow;

        /// <summary>
        /// While false, Root_Closing cancels the close; Logout sets it to true so its own Close()
        /// call goes through.
        /// </summary>
        private bool DoReallyCloseNow = false;

        public person CurrentPerson => App.LoggedPerson;

        public static MainWindow Instance => _mainWindow ?? throw new InvalidOperationException("MainWindow not yet created!");

        /// <summary>
        /// Walks the whole dock layout tree, so documents in every pane are returned, not just the
        /// visible pane.
        /// </summary>
        private IEnumerable<AvalonDock.Layout.LayoutDocument> _GetLayoutDocuments() => DockingManager.Layout.Descendents().OfType<AvalonDock.Layout.LayoutDocument>();
        public static IEnumerable<AvalonDock.Layout.LayoutDocument> GetLayoutDocuments() => Instance._GetLayoutDocuments();

        private void _AddTab(object tab)
        {
            var ld = new AvalonDock.Layout.LayoutDocument { Content = tab };

            ld.IsActiveChanged += ActiveDocumentChanged;

            // Ordering by a bool descending puts the pane holding the active document first; if no
            // document is active, the first pane in layout order gets the tab. First() throws if
            // the layout has no document pane at all.
            DockingManager.Layout.Descendents().OfType<AvalonDock.Layout.LayoutDocumentPane>()
                .OrderByDescending(ldp => ldp.Descendents().OfType<AvalonDock.Layout.LayoutDocument>().Any(a => a.IsActive)).First()
                .Children.Add(ld);
            // Activating the new tab fires ActiveDocumentChanged, which rebuilds the context
            // buttons and tree highlight for it.
            ld.IsActive = true;
        }
        public static void AddTab(object tab) => Instance._AddTab(tab);

        public static void RefreshContextButtons() => Instance._RefreshContextButtons();

        public ObservableCollection<ButtonData> ContextFavouritesButtons { get; } = new ObservableCollection<ButtonData>();
        public ObservableCollection<ButtonData> ContextActionsButtons { get; } = new ObservableCollection<ButtonData>();

        private void RefreshFavouritesTab()
        {
            // Rebuilt from scratch on each refresh; the callback handed to each button switches
            // the favourites toggle off when it is used.
            ContextFavouritesButtons.Clear();
            foreach(var b in FavouriteButtons.GetFavouriteButtons(() => CtxMenu.FavouritesToggle = false)) ContextFavouritesButtons.Add(b);
        }


        public TreeViewModel ModulesTreeModel { get; } = new BeHereTreeViewModel();

        public MainWindow()
        {
            InitializeComponent();
            // Assigned only after InitializeComponent, so code run while loading the XAML cannot
            // use Instance yet.
            _mainWindow = this;

            DocumentManager.Init(this);

            RefreshFavouritesTab();
            // Every RefreshCurrentPersonFavourites message rebuilds the favourites list.
            Messenger<Messages.RefreshCurrentPersonFavourites>.Register(_ =>  RefreshFavouritesTab());
        }

        private AvalonDock.Layout.LayoutDocument GetActiveDocument()
        {
            // SingleOrDefault yields null with no focused document and throws if more than one
            // document is marked last-focused.
            return _GetLayoutDocuments().Where(ld => ld.IsLastFocusedDocument).SingleOrDefault();
        }

        private void _RefreshContextButtons()
        {
            // Both collections are cleared first, so with no active document, or one without
            // context buttons, no actions or shortcuts remain.
            ContextActionsButtons.Clear();
            InputBindings.Clear();
            var ld = GetActiveDocument();
            if(ld == null) return;

            // The document content is assumed to be a UserControl; the view model (DataContext) is
            // checked before the control, and both providing buttons is rejected.
            var c = (UserControl)ld.Content;
            IHasContextButtons ihcb;
            if(c.DataContext is IHasContextButtons edc)
            {
                if(c is IHasContextButtons) throw new InvalidOperationException("No control/context buttons");
                ihcb = edc;
            }
            else if(c is IHasContextButtons ec) ihcb = ec;
            else return;

            foreach(var b in ihcb.ContextButtons)
            {
                // Key.None means the button has no keyboard shortcut and only appears in the list.
                if(b.Key != System.Windows.Input.Key.None)
                    InputBindings.Add(new System.Windows.Input.InputBinding(b.Command, new System.Windows.Input.KeyGesture(b.Key, b.Modifiers)));
                ContextActionsButtons.Add(b);
            }
        }


        private void ExitMenuItem_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            // The window handle exists only from this point, so the message hook is attached here.
            base.OnSourceInitialized(e);
            ((HwndSource)PresentationSource.FromVisual(this)).AddHook(WndProc);
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Restores the hidden window; briefly setting Topmost and then restoring the previous
            // value brings it to the front without leaving it pinned.
            if(msg == NativeMethods.WM_SHOW)
            {
                Show();
                Activate();
                var topmost = Topmost;
                Topmost = true;
                Topmost = topmost;
            }
            else if(msg == NativeMethods.WM_SYSCOMMAND && ((int)wParam & 0xFFF0) == NativeMethods.SC_MINIMIZE)
            {
                handled = true;
                Hide();
            }
            else if(msg == NativeMethods.WM_DWMCOMPOSITIONCHANGED || msg == NativeMethods.WM_THEMECHANGED)
            {
                // On composition or theme changes all documents are closed, along with every other
                // window whose type namespace does not contain "microsoft".
                _GetLayoutDocuments().ToList().ForEach(ld => ld.Close());
                Application.Current.Windows.OfType<Window>().Where(w => w != this).Where(w => !w.GetType().Namespace.ToLowerInvariant().Contains("microsoft")).ToList().ForEach(w => w.Close());
            }

            return IntPtr.Zero;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        private void Root_Closing(object sender, CancelEventArgs e)
        {
            // With CloseNoMinimize set, unsaved work is resolved and the whole application shuts
            // down; if the user cancels that dialog the method returns with the close still
            // cancelled. Otherwise the window is hidden, and the close itself proceeds only when
            // DoReallyCloseNow is true.
            e.Cancel = !DoReallyCloseNow;
            if(e.Cancel && Csbehere.Properties.Settings.Default.CloseNoMinimize)
            {
                if(!TryResolveUnsavedDocuments()) return;
                e.Cancel = false;
                CalteTo.CSBehereSrvConnection.Instance.DisconnectAll();
                Application.Current.Shutdown();
            }
            else
            {
                Hide();
            }
        }

        private void DockingManager_DocumentClosing(object sender, AvalonDock.DocumentClosingEventArgs e)
        {
            // Only documents flagged AskIfClosing are checked; the close is cancelled when the
            // view model is ICanClose and AskIfCanClose returns false.
            if(LayoutDocumentProperties.GetAskIfClosing(e.Document))
                switch(((e.Document.Content as FrameworkElement)?.DataContext))
                {
                    case ICanClose vm when !vm.AskIfCanClose():
                        e.Cancel = true;
                        return;
                }   
        }

        public bool TryResolveUnsavedDocuments()
        {
            // docs is a lazy query, so each later enumeration asks every view model its CanClose
            // state again; this lets the check after saving see the new states.
            var docs = DockingManager.Layout.Descendents().OfType<AvalonDock.Layout.LayoutDocument>()
               .Select(d => (d.Content as FrameworkElement)?.DataContext as ICanClose).WhereNotNull();

            var modified = docs.Where(vm => vm.CanClose() != CanCloseState.YesClosing);

            if(!modified.Any()) return true;

            // canClose is materialized so the same set is shown in the dialog and saved; cantClose
            // lists unsaved documents that cannot be saved.
            var canClose = modified.Where(nc => nc.CanClose() == CanCloseState.YesSaved).ToList();
            var cantClose = modified.Where(nc => nc.CanClose() == CanCloseState.NoUnsaved);

            var result = new Dialogs.SaveChangesDialog(
               canClose.Select(nc => nc.TitleForSaveChangesDialog),
               cantClose.Select(nc => nc.TitleForSaveChangesDialog)) { Owner = this }.ShowDialogWResult();

            switch(result)
            {
                // Cancel keeps everything open, No discards the changes, and Yes saves the savable
                // documents.
                case MessageBoxResult.Cancel: return false;
                case MessageBoxResult.No: return true;
                case MessageBoxResult.Yes:
                    canClose.ForEach(nc => nc.Save_MakeClosable());
                    // A document still reporting YesSaved after saving means a save failed; a
                    // message is shown and closing is refused.
                    if(docs.Any(vm => vm.CanClose() == CanCloseState.YesSaved))
                    {
                        MessageBox.Show("Některé změny se bohužel nepodařilo uložit, program nebude uzavřen.");
                        return false;
                    }
                    return true;
                default:
                    throw new ApplicationException("Invalid result");
            }
        }


        public void Logout()
        {
            // Aborts the logout if the user cancels the unsaved-changes dialog; the login dialog
            // is opened before this window closes.
            if(!TryResolveUnsavedDocuments()) return;
            var login = new Csbehere.Dialogs.Login.LoginDialog();
            login.Show();
            CalteTo.CSBehereSrvConnection.Instance.DisconnectAll();
            DoReallyCloseNow = true;
            Close();
        }
        private void Logout_Click(object sender, RoutedEventArgs e) => Logout();

        private void Chpwd_Click(object sender, RoutedEventArgs e)
        {
            // A null LoggedPerson is treated as the superuser, who has no password to change here.
            var p = App.LoggedPerson ?? throw new ApplicationException("superuser cannot change his password!");

            var changePasswordWin = new Window
            {
                SizeToContent = SizeToContent.WidthAndHeight,
                Title = "Změnit heslo",
            };
            var changePasswordCtrl = new Csbehere.SpecificControls.PasswordChangeControl()
            {
                DataContext = new SpecificControls.PasswordChangeVM
                {
                    Person = p,
                    PasswordChangedCallback = () => changePasswordWin.Close()
                }
            };
            changePasswordWin.Content = changePasswordCtrl;
            changePasswordWin.ShowDialog();
        }

        private void InfoButton_Click(object sender, RoutedEventArgs e)
        {
            new Csbehere.Dialogs.AboutV()
            {
                Owner = Window.GetWindow(this),
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            }.ShowDialog();
        }

        /// <summary>
        /// A new RelayCommand is built on each read; it can execute only while a document is
        /// active.
        /// </summary>
        public System.Windows.Input.ICommand CloseCurrentTabCommand => new RelayCommand(
           () => GetActiveDocument().Close(), () => GetActiveDocument() != null);


        private void RefreshContextButtonsAndTreeHighlight()
        {
            _RefreshContextButtons();
            var ld = GetActiveDocument();
            // Highlights the module matching the active document's content type, or clears the
            // highlight when none is active.
            NavigationTree.ModulesTreeModel.HighlightModule(ld == null ? null : ld.Content.GetType());
        }

        private void ActiveDocumentChanged(object sender, EventArgs e)
        {
            RefreshContextButtonsAndTreeHighlight();
        }

        private void DockingManager_DocumentClosed(object sender, AvalonDock.DocumentClosedEventArgs e)
        {
            RefreshContextButtonsAndTreeHighlight();
            // A view model implementing IDisposable is disposed when its tab closes.
            if(e.Document.Content is FrameworkElement fe && fe.DataContext is IDisposable dis) dis.Dispose();
            System.Threading.Tasks.Task.Run(() =>
            {
                // After a one-second delay, a forced blocking full collection runs, then
                // finalizers, then another collection so objects freed by finalizers are reclaimed
                // too.
                System.Threading.Thread.Sleep(1000);
                GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced, true);
                GC.WaitForPendingFinalizers();
                GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced, true);
            });
        }

        private void Root_Closed(object sender, EventArgs e)
        {
            NotifyIcon.Instance.HideIcon();
        }



        T IDocumentManager.TrySelectDocument<T>(Func<T, bool> f, Action<T> doBeforeGoTo)
        {
            // Documents are matched by content type and the optional predicate, and the first
            // match wins; with no match default(T) is returned and nothing is activated.
            var q = _GetLayoutDocuments().Where(d => d.Content is T);
            if(f != null) q = q.Where(d => f((T)d.Content));
            var ldoc = q.FirstOrDefault();
            if(ldoc == null) return default(T);

            // The callback runs before the tab is selected and activated, and content implementing
            // IRefreshable is refreshed afterwards.
            doBeforeGoTo?.Invoke((T)ldoc.Content);

            ldoc.IsSelected = true;
            ldoc.IsActive = true;

            if(ldoc.Content is IRefreshable vm) vm.Refresh();

            return (T)ldoc.Content;
        }


        T IDocumentManager.CreateDocument<T>(Type righttype, Func<T> c)
        {
            // Access to the module is checked before the factory runs, so no control is built for
            // a module the user cannot open.
            if(!Modules.Modules.ModuleAccessible(righttype)) throw new ApplicationException("module is not accessible");

            Lantavex.UI.Generic.AppBusyManager.SetBusyState();
            var ctrl = c();

            // View models with access control receive the module's access levels; otherwise the
            // module is checked to need no special access control.
            if(ctrl.DataContext is IModuleWithAccessControl mwac)
                mwac.AccessLevels = Modules.Modules.AccessLevelsFor(righttype);
            else Modules.Modules.EnsureNoSpecialAccessControl(righttype);
           
            _AddTab(ctrl);
            return ctrl;
        }


        IEnumerable<IDocumentInfo> IDocumentManager.GetDocuments() => _GetLayoutDocuments().Select(d => new DocumentInfo(d));

        /// <summary>
        /// The cast assumes the info came from GetDocuments of this manager; ForceCloseDocument
        /// closes without the AskIfClosing prompt.
        /// </summary>
        void IDocumentManager.CloseDocument(IDocumentInfo di) => ((DocumentInfo)di).ldoc.Close();
        void IDocumentManager.ForceCloseDocument(IDocumentInfo di) => LayoutDocumentProperties.CloseWithoutAsking(((DocumentInfo)di).ldoc);
    }
}
