/*
 * A navigation tree node holding a caption, an optional view type and module attribute, and
 * visibility, highlight and expansion flags that raise PropertyChanged for bindings.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Lantavex.Base;

namespace Lantavex.UI.Desktop.MainWindow
{
    /// <summary>
    /// A node of the navigation tree: a group (a part of a module's position) or a module (View and ModuleInfo set).
    /// </summary>
    public class ModuleTreeNode : VMBase
    {
        private bool _isVisible = true;
        private bool _isHighlighted;
        /// <summary>
        /// A new node starts visible, expanded and not highlighted.
        /// </summary>
        private bool _isExpanded = true;

        public ModuleTreeNode(string caption, Type view = null, ModuleInfoAttribute moduleInfo = null)
        {
            Caption = caption;
            View = view;
            ModuleInfo = moduleInfo;
            // The notification is posted to the application's dispatcher instead of being raised
            // on the thread that fired the event; with no current Application it is dropped.
            if (moduleInfo != null)
                moduleInfo.SmallIconChanged += (s, e) => Application.Current?.Dispatcher.BeginInvoke((Action)(() => RaisePropertyChanged(nameof(SmallIcon))));
        }

        public string Caption { get; }
        public Type View { get; }
        public ModuleInfoAttribute ModuleInfo { get; }
        public bool IsModule => View != null;
        public ObservableCollection<ModuleTreeNode> Children { get; } = new ObservableCollection<ModuleTreeNode>();

        /// <summary>
        /// The element is read from the attribute on each get, so after the notification bindings
        /// pick up the current badge.
        /// </summary>
        public FrameworkElement SmallIcon => ModuleInfo?.SmallIcon;

        public bool IsVisible { get => _isVisible; set => SetProperty(ref _isVisible, value); }
        public bool IsHighlighted { get => _isHighlighted; set => SetProperty(ref _isHighlighted, value); }
        public bool IsExpanded { get => _isExpanded; set => SetProperty(ref _isExpanded, value); }
    }
}
