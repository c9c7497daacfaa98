using System;
using System.Windows;

namespace Csbehere.View.ExceptionViewer
{
    /// <summary>
    /// Shows an exception to the user: the caption as title, its message and the full text
    /// (inner exceptions and stack traces included).
    /// </summary>
    public partial class ExceptionViewer : Window
    {
        public ExceptionViewer(string caption, Exception exception)
        {
            InitializeComponent();
            Title = caption;
            Message.Text = exception.Message;
            Details.Text = exception.ToString();
        }
    }
}
