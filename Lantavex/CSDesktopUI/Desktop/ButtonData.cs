using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Lantavex.Base;
using Lantavex.UI.Generic;

namespace Lantavex.UI.Desktop
{
    /// <summary>
    /// A button of the shell's context bar: caption, icon (a Drawing or an ImageSource), the command (or an Action
    /// turned into one), an optional keyboard shortcut and an optional small icon fetched through SmallIconGetter.
    /// </summary>
    public class ButtonData : VMBase
    {
        private ICommand _command;
        private Action _action;
        private bool _isVisible = true;

        public string Label { get; set; }
        public Drawing Drawing { get; set; }
        public ImageSource Image { get; set; }

        /// <summary>
        /// The image to show: Image, else the Drawing.
        /// </summary>
        public ImageSource Icon => Image ?? (Drawing == null ? null : new DrawingImage(Drawing));

        public ICommand Command
        {
            get => _command ?? (_action == null ? null : (_command = new RelayCommand(_action)));
            set => _command = value;
        }

        public Action Action
        {
            get => _action;
            set { _action = value; _command = null; }
        }

        public Key Key { get; set; } = Key.None;
        public ModifierKeys Modifiers { get; set; } = ModifierKeys.None;

        /// <summary>
        /// The button shows that its command ran (e.g. a save).
        /// </summary>
        public bool HasFeedBack { get; set; }

        public bool IsVisible
        {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value);
        }

        public Func<FrameworkElement> SmallIconGetter { get; set; }

        public FrameworkElement SmallIcon => SmallIconGetter?.Invoke();

        /// <summary>
        /// Handler for a module's SmallIconChanged: the icon is fetched again.
        /// </summary>
        public void SmallIconChanged(object sender, EventArgs e) => RaisePropertyChanged(nameof(SmallIcon));
    }
}
