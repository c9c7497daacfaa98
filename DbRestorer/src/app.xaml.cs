/*
 * At startup, command-line arguments run the command interface and shut the application down
 * without a window; otherwise the main window opens.
 */
using csbehereupd;
using System.Windows;

namespace DbRestorer
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        void Application_Startup(object sender, StartupEventArgs e)
        {
            if (e.Args.Length > 0)
            {
                CmdAPI.Run(e.Args);
                this.Shutdown();
                return;
            }

            (new MainWindow()).Show();
        }
    }

}
