/*
 * Attached properties that let markup attach an ICommand and a parameter to any UIElement, so the
 * command runs when a mouse button is released over it. Setting Command to a non-null value hooks
 * the element's PreviewMouseUp, and setting it to null unhooks it. At release the handler reads
 * both attached values from the sender and executes the command only if CanExecute allows it.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace Csbehere.Utils.AttachableCommands
{
    public class UIElementMouseUp
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(UIElementMouseUp),
            new PropertyMetadata(null, commandChanged));

        public static readonly DependencyProperty CommandParameterProperty =
           DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(UIElementMouseUp));

        public static ICommand GetCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(CommandProperty, value);
        }

        public static object GetCommandParameter(DependencyObject obj)
        {
            return obj.GetValue(CommandParameterProperty);
        }

        public static void SetCommandParameter(DependencyObject obj, object value)
        {
            obj.SetValue(CommandParameterProperty, value);
        }

        static void commandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is UIElement)
            {
                UIElement element = d as UIElement;
                ICommand command = e.NewValue as ICommand;
                if (command != null)
                {
                    command.CanExecuteChanged += command_CanExecuteChanged;
                    // Removing before adding keeps exactly one subscription when Command is
                    // replaced by another non-null command.
                    element.PreviewMouseUp -= PreviewMouseUp;
                    element.PreviewMouseUp += PreviewMouseUp;
                }
                else
                    element.PreviewMouseUp -= PreviewMouseUp;
            }
        }

        static void command_CanExecuteChanged(object sender, EventArgs e)
        {
        }

        static void PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Both values are read at release time, so a CommandParameter changed after Command
            // was set is still used.
            var command = GetCommand(sender as DependencyObject);
            var parameter = GetCommandParameter(sender as DependencyObject);
            // This runs for any mouse button, and CanExecute receives the same parameter that
            // Execute gets.
            if (command != null && command.CanExecute(parameter))
                command.Execute(parameter);
        }

    }
}
