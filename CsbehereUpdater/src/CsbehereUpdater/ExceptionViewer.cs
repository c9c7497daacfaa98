/*
 * Builds the whole window in code, with no markup: the content is a read-only text box filled from
 * exception.ToString(), with scroll bars that appear only when the text overflows.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace CsbehereUpdater
{
    /// <summary>
    /// Shows an exception with its inner exceptions and stack traces.
    /// </summary>
    public class ExceptionViewer : Window
    {
        public ExceptionViewer(string title, Exception exception)
        {
            Title = title;
            Width = 800;
            Height = 500;
            Content = new TextBox
            {
                Text = exception.ToString(),
                IsReadOnly = true,
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Auto
            };
        }
    }
}
