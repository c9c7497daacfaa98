/*
 * Answers which application modules the logged-in person may use, using a per-person cache of
 * access levels loaded from that person's roles. With no person logged in, every check grants
 * access. The cache is reloaded when it is empty or the person has changed. A database monitor
 * clears it and raises AccessibleModulesChanged when that person's module access changes.
 */
using System;
using JalnoTro;
using CSBeHereEFPlus;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Csbehere.commoncs;

namespace Csbehere.Modules
{
    public static class ModuleAccess
    {
        private static int? lastpersonid;

        public delegate void AccessibleModulesChangedHandler(Object sender, EventArgs e);
        public static event AccessibleModulesChangedHandler AccessibleModulesChanged;

        //nepoužívat pro editace, potřeboval by to otevřený kontext pro každý případ
        private static Dictionary<string, List<short>> AccessCache = null; //cache pro aktuálního uživatele (klíč je jméno modulu, hodnota výčet přístupů)

        //pokud je nastavena cache a uživatel netrpí amnézií, vrátí ji, jinak ji zaktualizuje a vrátí
        private static Dictionary<string, List<short>> ValidateCache()
        {
            if (App.LoggedPersonId is null) throw new InvalidOperationException("Cache cannot be validated for super user!");
            //jsme v kontextu, kdy je uživatel přihlášen

            if (AccessCache is null || lastpersonid != App.LoggedPersonId.Value)
            {
                // Registered on each reload. The callback only drops the cache, so the next query
                // loads it again.
                DBStateMonitor.MonitorModuleAccessChanged(App.LoggedPersonId.Value, () => {
                    AccessCache = null;
                    AccessibleModulesChanged?.Invoke(null, EventArgs.Empty);
                });
                using (var dbctx = new CsbehereDbContext())
                {
                    // Collects every role-module access row for the person's roles and groups the
                    // rows by module, removing duplicate levels: two roles giving module X level 1
                    // and a third giving level 2 yield X mapped to [1, 2].
                    AccessCache = (dbctx.person_allroles
                        .SelectMany(par => par.role.rolemoduleaccesses, (par, rma) => new { par, rma })
                        .Where(pr => pr.par.personid == App.LoggedPersonId.Value)
                        .Select(pr => pr.rma))
                        //tady může být nespočet rovných záznamů
                        .ToLookup(rma => rma.modulename, rma => rma.accesslevel).ToDictionary(m => m.Key, m => m.Distinct().ToList());
                    lastpersonid = App.LoggedPersonId.Value;
                }
            }
            return AccessCache;
        }

        public static bool HasAccess(string modulename)
        {
            if (App.LoggedPersonId != null)
            {

                if (ValidateCache().TryGetValue(modulename, out List<short> list))
                {
                    // A module that is listed only with levels of zero or below throws here
                    // instead of returning false.
                    if (!list.Any(al => al > 0)) throw new InvalidOperationException("No access available");
                    else return true;
                }
                else return false;
            }

            return true;
        }

        public static IEnumerable<Int16> AccessList(string modulename)
        {
            if (App.LoggedPersonId != null)
            {
                if (ValidateCache().TryGetValue(modulename, out List<short> list))
                {
                    if (!list.Any(al => al > 0)) throw new InvalidOperationException("No access available");
                    else return list;
                }
                else return Enumerable.Empty<Int16>();
            }

            // Without a logged-in person, a single level 1 is reported.
            return new Int16[] { 1 };
        }

        public static IEnumerable<String> AllAccessibleModules()
        {
            if (App.LoggedPersonId != null)
            {
                // Includes modules whose levels are all zero or below; callers get null when
                // nobody is logged in.
                return ValidateCache().Keys;
            }
            return null;
        }
    }
}
