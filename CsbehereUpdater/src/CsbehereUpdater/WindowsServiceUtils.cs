/*
 * Restarts a Windows service and brings back its running dependents. Before stopping, it walks the
 * dependency tree for the running services at its leaves, stops the target, waits up to 60
 * seconds, then starts each collected leaf with the same wait. The callbacks receive that timeout
 * in seconds for progress reporting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;

namespace CsbehereUpdater
{
    public static class WindowsServiceUtils
    {
        /// <summary>
        /// Adds a service only if none of its direct dependents is running (Stopped and StopPending
        /// count as not running), otherwise recurses into each running one. E.g. A→B→C all running
        /// gives [C]; A with no running dependents gives [A]. Duplicates are skipped by
        /// case-insensitive name.
        /// </summary>
        private static void FillDependencyTreeLeaves(ServiceController controller, List<ServiceController> controllers)
        {
            bool hasrunning = false;
            foreach (var i in controller.DependentServices)
            {
                switch (i.Status)
                {
                    case ServiceControllerStatus.Stopped: break;
                    case ServiceControllerStatus.StopPending: break;
                    default:
                        hasrunning = true;
                        FillDependencyTreeLeaves(i, controllers);
                        break;
                }
            }
            if (!hasrunning)
            {
                if (!controllers.Any(c => string.Equals(c.ServiceName, controller.ServiceName, StringComparison.OrdinalIgnoreCase))) controllers.Add(controller);
            }
        }

        public static bool Restart(this ServiceController controller, Action<int> stopping, Action<ServiceController, int> starting)
        {
            var deps = new List<ServiceController>();
            FillDependencyTreeLeaves(controller, deps);
            
            stopping(60);
            controller.Stop();
            controller.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(60));
            // Returns false without starting anything if the service is not Stopped after the
            // wait.
            if (controller.Status != ServiceControllerStatus.Stopped) return false;

            bool success = true;
            foreach (var i in deps)
            {
                starting(i, 60);
                i.Start();
                i.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(60));
                // One failed start does not end the loop; the rest are still started and only the
                // return value reports it.
                if (i.Status != ServiceControllerStatus.Running) success = false;
            }
            return success;
        }
    }

}
