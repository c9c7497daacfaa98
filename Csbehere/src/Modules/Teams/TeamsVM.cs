/*
 * Lists teams for a table view and guards their deletion. Teams are loaded in one query with
 * rounding, schedules and roles included, sorted by name. DeleteWarning checks the selection
 * against persons, global settings and person settings sets, asks the user, and records in
 * DeletePersonSettings whether person-settings links must go too. RemoveItemsFromDB reads that
 * flag, batch-deletes those links, then leaves the team removal to the base class.
 */
using JalnoTro;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Z.EntityFramework.Plus;

namespace Csbehere.Modules.Teams
{
    public class TeamsVM : TableVMBase<team, TeamV, TeamVM>
    {
        protected override string GenericTitle { get; } = (string)Application.Current.FindResource("Label_teams");

        public TeamsVM(DataGrid maingrid) : base(maingrid) { }

        protected override void FillItems()
        {
            using CsbehereDbContext ctx = new CsbehereDbContext();
            // The includes load related entities before the context is disposed at the end of the
            // method, so the items stay usable afterwards.
            Items = new ObservableCollection<team>(ctx.teams
                .Include(t => t.worktimerounding)
                .Include(t => t.weekschedule)
                .Include(t => t.advancedschedule)
                .Include(t => t.roles)
                .OrderBy(t => t.name));
        }

        /// <summary>
        /// Null until DeleteWarning reaches a branch that sets it; RemoveItemsFromDB reads .Value,
        /// so DeleteWarning must have set it first.
        /// </summary>
        private bool? DeletePersonSettings;
        protected override bool DeleteWarning()
        {
            using var ctx = new CsbehereDbContext();

            // test, jestli si nemazu KATEGORII VAZANOU JESTE NA OSOBY
            int[] teamnrn = SelectedItemsTyped.Select(t => t.teamid).ToArray();
            // With ids 3 and 7 selected and persons assigned to team 7, team 7 is found and
            // deletion is refused outright.
            team weirdCategories = ctx.teams.FirstOrDefault(t => teamnrn.Any(tnr => tnr == t.teamid) && t.persons.Any());
            if(weirdCategories != null)
            {
                MessageBox.Show("Milý Obi-Wane... Kategorie " + weirdCategories.name + ", kterou se chystáš zrušit není prázdná. Dokud tuto kategorii nevyprázdníš, nelze ji smazat :-(");
                return false;
            }

            // test, jestli nemazu TÝM KTERÝ JE SOUČÁSTÍ DEFINICE NASTAVENÍ
            globalteam weirdteam = ctx.globalteams.FirstOrDefault(t => teamnrn.Any(tnr => tnr == t.teamid));
            // A team used by a global team setting also blocks deletion, with no option to go on.
            if(weirdteam != null)
            {
                MessageBox.Show("Tým \"" + weirdteam.team.name + "\" je použit k definici nastavení \"" + weirdteam.globalteamid + "\" a nelze jej tedy smazat.");
                return false;
            }

            // test, jestli nemazu tým kterej je součástí pps
            List<personsettingsset> pps = ctx.personsettingssets.Where(pss => pss.personsettingsteams.Any(pst => teamnrn.Any(tid => tid == pst.teamid))).ToList();
            // Unlike the checks above, links from person settings sets only warn, and the user may
            // agree to remove them together with the teams.
            if (pps.Any())
            {
                List<team> weirdTeams = pps.SelectMany(l => l.personsettingsteams).Select(psp => psp.team).Where(t => t != null && teamnrn.Any(tid => tid == t.teamid)).Distinct().ToList();
                if(MessageBox.Show(string.Format("Pozor, mazaný tým {0} je uveden v seznamu {1} osoby {2}. Opravdu smazat včetně těchto odkazů?",
                  string.Join(", ", weirdTeams.Select(i => i.name)),
                  string.Join(", ", pps.Select(pss => pss.pssetname).Distinct()),
                  string.Join(", ", pps.Select(pss => pss.person.firstnamelastname).Distinct())), string.Format("{0} - odstranění", Application.Current.FindResource("Label_team")), MessageBoxButton.YesNo, MessageBoxImage.Hand) != MessageBoxResult.Yes)
                    return false;

                DeletePersonSettings = true;
            }
            else
            {
                DeletePersonSettings = false;
            }

            // This last prompt covers every selected team, and answering No cancels even after the
            // links prompt was accepted.
            return MessageBox.Show(string.Format("{0} {1} bude/ou nenávratně odstraněn/a, opravdu si přejete pokračovat?",
          Application.Current.FindResource("Label_team"),
          string.Join(", ", SelectedItemsTyped.Select(i => i.name))), string.Format("{0} - odstranění", Application.Current.FindResource("Label_team")), MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes;
        }

        protected override void RemoveItemsFromDB(CsbehereDbContext ctx, List<team> items)
        {
            var deletedteamids = items.Select(i => i.teamid).ToList();
            if (DeletePersonSettings.Value)
            {
                // Deletes the link rows as one batch statement in the database before the base
                // removal, leaving out rows whose team id is null.
                ctx.personsettingsteams.Where(pst => pst.teamid != null && deletedteamids.Contains(pst.teamid.Value)).Delete();
            }

            base.RemoveItemsFromDB(ctx, items);
        }
    }
}
