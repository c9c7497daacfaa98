/*
 * Shows a modal WPF dialog, centred on its owner, with wrapped text, a clickable link and an OK
 * button that closes it.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Installer
{
    /// <summary>
    /// A message with a link to open (e.g. where to download a missing prerequisite).
    /// </summary>
    static class PathMessageBox
    {
        public static void Show(Window owner, string title, string text, string url)
        {
            // new Uri throws UriFormatException on a relative or malformed address before any
            // window appears.
            var link = new Hyperlink(new Run(url)) { NavigateUri = new System.Uri(url) };
            // UseShellExecute makes the address open in the default browser instead of being run
            // as an executable.
            link.RequestNavigate += (s, e) => Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
            // IsDefault and IsCancel let both Enter and Escape press OK.
            var ok = new Button { Content = "OK", Width = 80, IsDefault = true, IsCancel = true, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 10, 0, 0) };
            var panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(new TextBlock(new Run(text)) { TextWrapping = TextWrapping.Wrap });
            panel.Children.Add(new TextBlock(link) { Margin = new Thickness(0, 8, 0, 0) });
            panel.Children.Add(ok);
            var window = new Window { Title = title, Owner = owner, Content = panel, Width = 450, SizeToContent = SizeToContent.Height, WindowStartupLocation = WindowStartupLocation.CenterOwner, ResizeMode = ResizeMode.NoResize };
            // Wired after the window exists, because the handler captures it.
            ok.Click += (s, e) => window.Close();
            window.ShowDialog();
        }
    }
}
