using Lantavex.UI.Desktop;
using Lantavex.UI.Desktop.MainWindow;
using Dravira.Data.Other;
using Dravira.Modules;
using Dravira.Modules.BlockPresenceAuthorizing;
using Dravira.Modules.CommercialStaff;
using Dravira.Modules.DetailedPresence;
using Dravira.Modules.Duties;
using Dravira.Modules.Holidays;
using Dravira.Modules.Information;
using Dravira.Modules.MonthlyAnalytics;
using Dravira.Modules.MonthOverview;
using Dravira.Modules.Nonattendances;
using Dravira.Modules.People;
using Dravira.Modules.PersonAbnormalities;
using Dravira.Modules.PersonRelationships;
using Dravira.Modules.ProgramSettings;
using Dravira.Modules.QuartzService;
using Dravira.Modules.Todo;
using Dravira.Modules.UnauthorizedPresence;
using Dravira.Modules.UserSettings;
using Dravira.Modules.VacationBalance;
using Dravira.Modules.WorkCalendarDefinitions;
using Dravira.Modules.WorkCalendarGeneration;
using Dravira.Modules.WorktimeChanges;
using Dravira.MVVM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace Dravira.Main {
    class BeHereTreeViewModel : TreeViewModel {
        /// <summary>
        /// Each module type in the basic order must carry exactly one ModuleInfoAttribute, or
        /// Single throws; Union then drops repeats from the registered modules.
        /// </summary>
        public BeHereTreeViewModel() : base(ModuleOrder.BasicOrder().Select(t => (t, (ModuleInfoAttribute)t.GetCustomAttributes<ModuleInfoAttribute>().Single()))
            .Union(Modules.Modules.Items.Select(mi => (mi.Value.view, mi.Value.ModuleInfo))).ToList()) {
            // Visibility is re-evaluated whenever access rights change, and once at start.
            ModuleAccess.AccessibleModulesChanged += (_, __) => UpdateVisibleModules();
            UpdateVisibleModules();
        }

        void UpdateVisibleModules() {
            var all = ModuleAccess.AllAccessibleModules();
            // A null set of accessible modules is passed on as null rather than as an empty set.
            MakeModulesVisible(all == null ? null : new HashSet<string>(all));
        }
    }
}
