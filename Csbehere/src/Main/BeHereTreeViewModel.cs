/*
 * Builds the module tree from two sources of modules and shows only those that ModuleAccess
 * reports as accessible, applying the set again whenever ModuleAccess raises its change event.
 */
using Lantavex.UI.Desktop;
using Lantavex.UI.Desktop.MainWindow;
using Csbehere.Data.Other;
using Csbehere.Modules;
using Csbehere.Modules.BlockPresenceAuthorizing;
using Csbehere.Modules.Holidays;
using Csbehere.Modules.MonthOverview;
using Csbehere.Modules.UnauthorizedPresence;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace Csbehere.Main {
    class BeHereTreeViewModel : TreeViewModel {
        /// <summary>
        /// Single() throws if a listed type has no ModuleInfoAttribute or has more than one, and
        /// Union drops any (type, info) pair equal to one already taken.
        /// </summary>
        public BeHereTreeViewModel() : base(ModuleOrder.BasicOrder().Select(t => (t, (ModuleInfoAttribute)t.GetCustomAttributes<ModuleInfoAttribute>().Single()))
            .Union(Csbehere.Modules.Modules.Items.Select(mi => (mi.Value.view, mi.Value.ModuleInfo))).ToList()) {
            ModuleAccess.AccessibleModulesChanged += (_, __) => UpdateVisibleModules();
            UpdateVisibleModules();
        }

        void UpdateVisibleModules() {
            var all = ModuleAccess.AllAccessibleModules();
            // A null result is passed on as null, not turned into an empty set.
            MakeModulesVisible(all == null ? null : new HashSet<string>(all));
        }
    }
}
