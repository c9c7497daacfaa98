using System.Windows;

namespace CsbehereUpdater
{
    public partial class App : Application
    {
    }
}
