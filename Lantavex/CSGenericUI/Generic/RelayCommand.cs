/*
 * Wraps an action and an optional condition as a WPF command that ignores its parameter.
 */
using System;
using System.Windows.Input;

namespace Lantavex.UI.Generic
{
    /// <summary>
    /// A command that runs a delegate; WPF asks CanExecute again whenever CommandManager suggests a re-query.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action execute;
        private readonly Func<bool> canExecute;

        public RelayCommand(Action execute, Func<bool> canExecute = null)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            // Handlers are hooked only when a condition exists, because without one CanExecute is
            // always true. With one, WPF asks again each time CommandManager raises
            // RequerySuggested.
            add { if (canExecute != null) CommandManager.RequerySuggested += value; }
            remove { if (canExecute != null) CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter) => canExecute == null || canExecute();

        public void Execute(object parameter) => execute();
    }
}
