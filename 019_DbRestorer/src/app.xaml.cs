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
                if (e.Args[0] == "-restore" && e.Args.Length == 6)
                    CmdAPI.RestoreBackup(e.Args[1], ConnectionStringUtils.TransformConnectionString(e.Args[2]), e.Args[3], int.Parse(e.Args[4]), int.Parse(e.Args[5]));
                this.Shutdown();
                return;
            }

            (new MainWindow()).Show();
        }
    }

}
