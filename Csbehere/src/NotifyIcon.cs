/*
 * One process-wide tray icon sits behind the static Instance. The Windows Forms icon is built on
 * the first ShowIcon; after that, ShowIcon and HideIcon only switch its visibility.
 */
using System;
using System.Windows;
using Forms = System.Windows.Forms;

namespace Csbehere
{
    /// <summary>
    /// The tray icon: a double click or "Otevřít" shows the main window, "Konec" shuts the client down.
    /// </summary>
    public sealed class NotifyIcon
    {
        public static NotifyIcon Instance { get; } = new NotifyIcon();

        private Forms.NotifyIcon icon;

        private NotifyIcon() { }

        public void ShowIcon()
        {
            // Built once, so repeated calls do not attach the handlers again.
            if (icon == null)
            {
                icon = new Forms.NotifyIcon { Icon = Properties.Resources.csbehere, Text = "CS BeHere" };
                icon.DoubleClick += (_, __) => ShowMainWindow();
                icon.ContextMenu = new Forms.ContextMenu(new[] {
                    new Forms.MenuItem("Otevřít", (_, __) => ShowMainWindow()),
                    new Forms.MenuItem("Konec", (_, __) => Application.Current.Shutdown()) });
            }
            icon.Visible = true;
        }

        public void HideIcon()
        {
            // Before the first ShowIcon there is no icon, so this does nothing.
            if (icon != null) icon.Visible = false;
        }

        private static void ShowMainWindow()
        {
            var w = Application.Current.MainWindow;
            // Without a main window, the tray commands show nothing.
            if (w == null) return;
            w.Show();
            w.Activate();
        }
    }
}
