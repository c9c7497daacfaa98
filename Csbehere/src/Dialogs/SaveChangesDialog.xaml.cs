/*
 * A modal window that lists documents that can and cannot be saved, and returns the user's yes, no
 * or cancel choice as a MessageBoxResult.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Csbehere.Dialogs
{
    /// <summary>
    /// Interaction logic for SaveChangesDialog.xaml
    /// </summary>
    public partial class SaveChangesDialog : Window
    {
        public IEnumerable<string> SavableDocuments { get; }
        public IEnumerable<string> UnsavableDocuments { get; }

        public SaveChangesDialog(IEnumerable<string> Savables, IEnumerable<string> Unsavables)
        {
            // The lists are copied before InitializeComponent, so bindings see a fixed snapshot.
            SavableDocuments = Savables.ToList();
            UnsavableDocuments = Unsavables.ToList();
            InitializeComponent();
        }

        MessageBoxResult result;
        private void Btn_cancel(object sender, RoutedEventArgs e)
        {
            result = MessageBoxResult.Cancel;
            Close();
        }

        private void Btn_no(object sender, RoutedEventArgs e)
        {
            result = MessageBoxResult.No;
            Close();
        }

        private void Btn_yes(object sender, RoutedEventArgs e)
        {
            result = MessageBoxResult.Yes;
            Close();
        }

        public MessageBoxResult ShowDialogWResult()
        {
            // Reset to Cancel before showing, so closing the window without a button, or reusing
            // the dialog, returns Cancel.
            result = MessageBoxResult.Cancel;
            this.ShowDialog();
            return result;
        }

    }
}
