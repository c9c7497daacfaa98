/*
 * Opens a window titled by the caller that shows an exception's message above its full ToString
 * text, which includes the inner exceptions, with buttons to copy that text and to close.
 */
using System;
using System.Windows;

namespace Csbehere.View.ExceptionViewer
{
    /// <summary>
    /// Shows an exception with all its inner exceptions.
    /// </summary>
    public partial class ExceptionViewer : Window
    {
        public ExceptionViewer(string title, Exception ex)
        {
            InitializeComponent();
            Title = title;
            MessageText.Text = ex?.Message;
            DetailText.Text = ex?.ToString();
        }

        private void Copy_Click(object sender, RoutedEventArgs e) => Clipboard.SetText(DetailText.Text ?? "");

        private void Close_Click(object sender, RoutedEventArgs e) => Close();
    }
}
