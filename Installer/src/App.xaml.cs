/*
 * Shows the main window, driven by a tab-switching controller, at application startup.
 */
using System.Windows;

namespace Installer
{
    public partial class App : Application
    {
        void Application_Startup(object sender, StartupEventArgs e)
        {
            new MainWindow(new SwitchTabController()).Show();
        }
    }
}
