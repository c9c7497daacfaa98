/*
 * Lists all roles in a table and controls how they are deleted. RolesV hands its inner grid to
 * RolesVM. RolesVM loads every role with its related collections, ordered by name. Before a
 * delete, DeleteWarning blocks the removal if any selected role is still used by a team, a person
 * or a person group. Otherwise it asks for confirmation. RemoveItemsFromDB first removes
 * role-to-role links that point at the deleted roles, then defers to the base removal.
 */
using Csbehere.CommonControls;
using Csbehere.Properties;
using Csbehere.Utils;
using JalnoTro;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq; 
using System.Windows;
using System.Windows.Controls;
using Z.EntityFramework.Plus;

namespace Csbehere.Modules.Roles
{
    /// <summary>
    /// Interaction logic for RolesV.xaml
    /// </summary>
    [RolesModuleInfoAttribute]
    [ItemShower(typeof(role))]
    public partial class RolesV : UserControl
    {
        public RolesV()
        {
            InitializeComponent();
            this.DataContext = new RolesVM(maingrid.InnerGrid);
        }
    }


    public class RolesVM : TableVMBase<role, RoleV, RoleVM>
    {
        protected override string GenericTitle { get; } = Labels.Role_Plural;

        public RolesVM(DataGrid maingrid) : base(maingrid)
        {
        }


        /// <summary>
        /// Every navigation collection is eagerly included because the context is disposed when the
        /// using block ends. DeleteWarning later reads teams, persons and persongroups from these
        /// detached entities.
        /// </summary>
        protected override void FillItems()
        {
            using (var ctx = new CsbehereDbContext())
            {
                Items = new ObservableCollection<role>(
                    ctx.roles
                        .Include(r => r.persons)
                        .Include(r => r.teams)
                        .Include(r => r.activities)
                        .Include(r => r.roleareas)
                        .Include(r => r.roleroles)
                        .Include(r => r.rolemoduleaccesses)
                        .Include(r => r.roledevices)
                        .Include(r => r.roleterminalbuttons)
                        .Include(r => r.rolenoarea)
                        .Include(r => r.rolecontrollers)
                        .Include(r => r.persongroups)
                        .OrderBy(r => r.name));
            }
        }

        protected override bool DeleteWarning()
        {
            // The checks run in a fixed order: teams, then persons, then person groups. Each check
            // reports only the first offending role and its first related item, then returns
            // false.
            var t4r = SelectedItemsTyped.FirstOrDefault(i => i.teams.Any());
            if (t4r != null)
            {
                MessageBox.Show(string.Format(Labels.RoleJeUTymu, t4r.name, t4r.teams.First().name));
                return false;
            }

            var p4r = SelectedItemsTyped.FirstOrDefault(i => i.persons.Any());
            if (p4r != null)
            {
                MessageBox.Show(string.Format(Labels.RoleJeUOsoby, p4r.name, p4r.persons.First().firstnamelastname));
                return false;
            }

            var pg4r = SelectedItemsTyped.FirstOrDefault(i => i.persongroups.Any());
            if (pg4r != null)
            {
                MessageBox.Show(string.Format(Labels.RoleJeUSkupiny, pg4r.name, pg4r.persongroups.First().name));
                return false;
            }

            // Returns true only when the user answers Yes. The message lists the names of all
            // selected roles, joined with commas.
            return MessageBox.Show(string.Format(Labels.OpravduOdstranitRole, string.Join(", ", SelectedItemsTyped.Select(i => i.name))), Labels.OdstraneniRole, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes;
        }

        protected override void RemoveItemsFromDB(CsbehereDbContext ctx, List<role> items)
        {
            var deletedroleids = items.Select(i => i.roleid).ToList();

            // The batch Delete from Z.EntityFramework.Plus removes the matching rows in the
            // database without loading them. It clears links where another role refers to a
            // deleted role through relatedroleid before the roles themselves are removed.
            ctx.roleroles
                .Where(rr => deletedroleids.Contains(rr.relatedroleid))
                .Delete();

            base.RemoveItemsFromDB(ctx, items);
        }
    }
}
