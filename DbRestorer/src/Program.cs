using System;
using System.Runtime.CompilerServices;

namespace DbRestorer
{
    /// <summary>
    /// Entry point: with arguments the command line runs without any window (so without WPF), else the window opens.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                CmdAPI.Run(args);
                return;
            }
            RunWindow();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void RunWindow()
        {
            var app = new App();
            app.InitializeComponent();
            app.Run();
        }
    }
}
