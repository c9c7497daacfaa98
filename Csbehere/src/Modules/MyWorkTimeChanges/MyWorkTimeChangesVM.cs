/*
 * Lists the logged-in person's work-time changes, newest first, and adds a button that
 * irreversibly deletes the latest one. The constructor fills the grid at once through DoZobrazit,
 * and spocti loads rows from a short-lived database context. CancelLast looks up the latest change
 * again in its own context and asks for confirmation. It then hands the deletion to
 * MyWorkTimeChangesUtils.CancelLast and reloads the list only when that call succeeds.
 */
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;
using JalnoTro;
using MilaLio.Modules;
using MilaLio.Utils;
using Csbehere.Properties;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Csbehere.Modules.MyWorkTimeChanges
{
    class MyWorkTimeChangesVM : ListingVMBase<worktimechange>
    {
        public MyWorkTimeChangesVM(DataGrid d) : base(d)
        {
            DoZobrazit();
        }

        protected override List<worktimechange> spocti()
        {
            using (var ctx = new CsbehereDbContext())
            {
                // The related person, area and activity are loaded eagerly because the context is
                // disposed before the grid reads them.
                return ctx.worktimechanges
                    .Include(w => w.presauth.person)
                    .Include(w => w.person1)
                    .Include(w => w.area)
                    .Include(w => w.activity)
                    .OrderByDescending(w => w.madeat)
                    .Where(w => w.personid == App.LoggedPersonId)
                    .ToList();
            }
        }

        public override IEnumerable<ButtonData> ContextButtons =>
            base.ContextButtons.Concat(new[]
            {
                new ButtonData
                {
                    // The button is enabled only while someone is logged in, which keeps the
                    // LoggedPersonId.Value reads in CancelLast from failing.
                    Command = new RelayCommand(CancelLast, () => App.LoggedPersonId != null),
                    Label = "Zrušit poslední",
                    Image = (ImageSource)Application.Current.FindResource("_102_undoDrawingImage")
                },
            });

        private void CancelLast()
        {
            using (var ctx = new CsbehereDbContext())
            {
                // Takes the change with the latest madeat; when two changes share that time, the
                // query does not fix which one is chosen.
                worktimechange lastChange = ctx.worktimechanges.Where(wtc => wtc.personid == App.LoggedPersonId.Value).OrderByDescending(wtc => wtc.madeat).FirstOrDefault();

                if (lastChange == null)
                {
                    MessageBox.Show("Nebyla nalezena žádná změna pracovní doby.", "Úprava zamítnuta");
                    return;
                }

                // With ?., a missing person1 shows an empty name instead of throwing. Any answer
                // other than Yes changes nothing.
                if (MessageBox.Show($"Opravdu NEVRATNĚ smazat změnu prezence provedenou {lastChange.madeat} uživatelem {lastChange.person1?.firstnamelastname}?", "Potvrzení", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                    return;

                // This call uses the same context. On a false result, msg and caption describe the
                // refusal and the list is not reloaded.
                if (!MyWorkTimeChangesUtils.CancelLast(ctx, lastChange, App.LoggedPersonId.Value, out string msg, out string caption))
                {
                    MessageBox.Show(msg, caption);
                    return;
                }
            }
            // Runs after the using block, so the list is read through a new context.
            DoZobrazit();
            MessageBox.Show("Změna pracovní doby smazána.");
        }
    }
}
