/*
 * Table view model for week schedules. Loading reads every schedule, with its shifts, sorted by
 * name, into Items. A delete first looks for the selected schedules in four tables in turn: role
 * areas, role devices, activity transforms and role terminal buttons. At the first schedule found
 * in use it shows a message and refuses. Only when none of them is in use does it ask for a yes/no
 * confirmation. All database access uses a short-lived context that is disposed when each method
 * ends.
 */
using Lantavex.Base;
using JalnoTro;

using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.Modules.WeekShedules
{
    public class WeekSchedulesVM : TableVMBase<weekschedule, WeekScheduleV, WeekScheduleVM>
    {
        protected override string GenericTitle { get; } = "Týdenní rozvrhy";

        public WeekSchedulesVM(DataGrid maingrid) : base(maingrid)
        {
        }
        
        protected override void FillItems()
        {
            // Shifts are included eagerly because the context is disposed before the items are
            // used.
            using (CsbehereDbContext dbctx = new CsbehereDbContext())
            {
                Items = new ObservableCollection<weekschedule>(
                        dbctx
                        .weekschedules
                        .Include(ws=> ws.shifts)
                        .OrderBy(ws=> ws.name)
                    );
            }
        }

        protected override bool DeleteWarning()
        {
            // The selected ids are gathered once into a local array, which each of the four
            // queries below then uses.
            int[] selectedweekscheduleids = SelectedItemsTyped.Select(i => i.weekscheduleid).ToArray();

            using (CsbehereDbContext edb = new CsbehereDbContext())
            {
                // The navigation names in the message are read inside the using block, while edb
                // is still open.
                rolearea ra = edb.roleareas.FirstOrDefault(ra1 => selectedweekscheduleids.Any(sws => sws == ra1.weekscheduleid));
                if (ra != null)
                {
                    MessageBox.Show("Rozvrh \"" + ra.weekschedule.name + "\" je použit v roli \"" + ra.role.name + "\" pro přístup do oblasti \"" + ra.area.name + "\" a nelze jej tedy smazat!");
                    return false;
                }

                roledevice rd = edb.roledevices.FirstOrDefault(rd1 => selectedweekscheduleids.Any(sws => sws == rd1.weekscheduleid));
                if (rd != null)
                {
                    MessageBox.Show("Rozvrh \"" + rd.weekschedule.name + "\" je použit v roli \"" + rd.role.name + "\" pro přístup zařízením \"" + rd.authentdevice.name + "\" a nelze jej tedy smazat!");
                    return false;
                }

                activityxform af = edb.activityxforms.FirstOrDefault(rd1 => selectedweekscheduleids.Any(sws => sws == rd1.weekscheduleid));
                if (af != null)
                {
                    MessageBox.Show("Rozvrh \"" + af.weekschedule.name + "\" je použit v zaokrouhlování " + af.worktimerounding.name + " pro transformaci aktivity \"" + af.fromactivity.name + "\" na aktivitu \"" + af.toactivity.name + "\" a nelze jej tedy smazat!");
                    return false;
                }

                roleterminalbutton rt = edb.roleterminalbuttons.FirstOrDefault(rd1 => selectedweekscheduleids.Any(sws => sws == rd1.weekscheduleid));
                if (rt != null)
                {
                    MessageBox.Show("Rozvrh \"" + rt.weekschedule.name + "\" je použit v roli \"" + rt.role.name + "\" pro přístup k tlačítku \"" + rt.terminal_buttons.caption + "\" a nelze jej tedy smazat!");
                    return false;
                }
            }

            // Lists every selected name, joined with commas, and returns true only when the user
            // answers Yes.
            return (MessageBox.Show("Opravdu si přejete odstranit týdenní rozvrh/y " + string.Join(", ", SelectedItemsTyped.Select(i => i.name)) + "?",
                                                    "Odstranění týdenního rozvrhu", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes);
        }
    }
}
