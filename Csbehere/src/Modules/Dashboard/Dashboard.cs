/*
 * Registers a dashboard module at the Provoz tree position with a resource-based label and Simple
 * access, and hosts a view bound to a new DashboardVM. A one-second timer calls the view model's
 * UpdateTodayPresence. The Tick handler is attached and the timer started on Loaded, then detached
 * and stopped on Unloaded, so no updates run while the view is off screen.
 */
using Lantavex.UI.Desktop;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.Modules.Dashboard
{
    internal class DashboardModuleInfo : ModuleInfoAttribute
    {
        /// <summary>
        /// The label is looked up in application resources each time the attribute is constructed,
        /// and FindResource throws if the key is missing.
        /// </summary>
        public DashboardModuleInfo() : base("Dashboard", TreePositions.Provoz, (string)Application.Current.FindResource("Label_dashboard"), AccessLevelNames.Simple) { }
    }
    [DashboardModuleInfo]
    public partial class DashboardV : UserControl
    {
        DashboardVM vm;
        System.Windows.Threading.DispatcherTimer _updateTimeTimer;
        public DashboardV()
        {
            InitializeComponent();
            DataContext = vm = new DashboardVM();

            // The timer is created once here and reused across load and unload cycles, so the
            // handlers below only toggle it.
            _updateTimeTimer = new System.Windows.Threading.DispatcherTimer();
            _updateTimeTimer.Interval = TimeSpan.FromSeconds(1);
            Unloaded += DashboardV_Unloaded;
            Loaded += DashboardV_Loaded;
        }

        private void DashboardV_Unloaded(object sender, RoutedEventArgs e)
        {
            _updateTimeTimer.Tick -= _updateTimeTimer_Tick;
            _updateTimeTimer.Stop();
        }

        private void DashboardV_Loaded(object sender, RoutedEventArgs e)
        {
            _updateTimeTimer.Tick += _updateTimeTimer_Tick;
            _updateTimeTimer.Start();
        }

        private void _updateTimeTimer_Tick(object sender, EventArgs e)
        {
            vm.UpdateTodayPresence();
        }
    }
}
