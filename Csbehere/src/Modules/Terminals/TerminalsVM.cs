/*
 * Drives the terminals list. It loads all terminals sorted by name and guards their deletion.
 * DeleteWarning refuses terminals whose buttons recorded authentications, asks whether to also
 * drop person-settings entries that reference them, and then asks for a final confirmation. Its
 * answer on those entries is kept in DeletePersonSettings, which RemoveItemsFromDB reads, so the
 * warning must run before removal.
 */
using JalnoTro;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Z.EntityFramework.Plus;

namespace Csbehere.Modules.Terminals
{
    class TerminalsVM : TableVMBase<terminal, TerminalV, TerminalVM>
    {
        protected override string GenericTitle { get; } = Properties.Labels.Terminaly;
        public TerminalsVM(DataGrid maingrid) : base(maingrid) { }

        protected override void FillItems()
        {
            using (CsbehereDbContext dbctx = new CsbehereDbContext())
            {
                // The query runs here, before the context is disposed, and fills a new collection
                // sorted by name.
                Items = new ObservableCollection<terminal>(dbctx.terminals.OrderBy(t => t.name));
            }
        }

        /// <summary>
        /// DeleteWarning sets this: true when the user agreed to delete referencing person-settings
        /// entries, false when there were none. It stays null until then, and removal reads it with
        /// .Value.
        /// </summary>
        bool? DeletePersonSettings;
        protected override bool DeleteWarning()
        {
            var terminalids = this.SelectedItemsTyped.Select(t => t.terminalid).ToArray();
            using (var dbctx = new CsbehereDbContext())
            {
                // Finds the selected terminals whose buttons appear in any authentication; only
                // authentications with a button id count.
                var potentiallyUsedTerminals = dbctx.authentications
                    .Where(a => a.terminalbuttonid.HasValue && terminalids.Contains(a.terminal_buttons.terminalid))
                    .Select(a => a.terminal_buttons.terminal)
                    .Distinct().ToList();
                if (potentiallyUsedTerminals.Any())
                {
                    System.Windows.MessageBox.Show($"Pozor, mazaný terminál {String.Join(", ", potentiallyUsedTerminals.Select(i => i.name))} byl použit k zaznamenání průchodů a nelze jej tedy smazat.", "Odstranění terminálu", MessageBoxButton.OK, MessageBoxImage.Hand);
                    // A used terminal blocks the delete outright, with no option to continue.
                    return false;
                }

                // Finds person-settings entries that point at any selected terminal; each of the
                // three lists below runs this query again.
                var personsettingsterminals = dbctx.personsettingsterminals.Where(psp => terminalids.Any(tid => tid == psp.terminalid));
                if (personsettingsterminals.Any())
                {
                    var pstlist = personsettingsterminals.Select(pst => pst.terminal).Distinct().ToList();
                    var psslist = personsettingsterminals.Select(pst => pst.personsettingsset).Distinct().ToList();
                    var plist = personsettingsterminals.Select(pst => pst.personsettingsset.person).Distinct().ToList();
                    // Names the affected terminals, settings sets and people; any answer but Yes
                    // cancels the delete.
                    if (System.Windows.MessageBox.Show($"Pozor, mazaný terminál {String.Join(", ", pstlist.Select(i => i.name))} je uveden v seznamu {String.Join(", ", psslist.Select(pss => pss.pssetname))} osoby {String.Join(", ", plist.Select(p => p.firstnamelastname))}.\r\nOpravdu smazat včetně těchto odkazů?", "Odstranění terminálu", MessageBoxButton.YesNo, MessageBoxImage.Hand) != MessageBoxResult.Yes)
                    {
                        return false;
                    };
                    DeletePersonSettings = true;
                }
                else DeletePersonSettings = false;
            }
            // This final confirmation is reached only when no selected terminal was used; Yes lets
            // the delete go on.
            return System.Windows.MessageBox.Show($"Terminál {String.Join(", ", this.SelectedItemsTyped.Select(i => i.name))} bude nenávratně odstraněn, opravdu si přejete pokračovat?", "Terminál - odstranění", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes;
        }

        protected override void RemoveItemsFromDB(CsbehereDbContext ctx, List<terminal> items)
        {
            var terminalids = items.Select(t => t.terminalid).ToList();
            // Set by the preceding DeleteWarning; true only after the user confirmed removing the
            // referencing entries.
            if (DeletePersonSettings.Value)
            {
                var personsettingsterminals = ctx.personsettingsterminals.Where(pst => terminalids.Any(tid => tid == pst.terminalid));
                // This Z.EntityFramework.Plus batch delete runs directly in the database without
                // loading the entries, before the base class removes the terminals themselves.
                personsettingsterminals.Delete();
            }
            base.RemoveItemsFromDB(ctx, items);
        }
    }
}
