/*
 * Shows a dialog for editing which controls of one module a role can use, with a per-control
 * access type. The constructor builds a view model from the given role module access. The view
 * model copies that access's control entries into a new list and builds one row for each sub-item
 * the module defines. A sub-item with no matching entry gets a new entry set to inactive. After OK
 * sets the dialog result, the caller reads the edited list through Result.
 */
using Lantavex.UI.Desktop;
using JalnoTro;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Csbehere.Modules.Roles
{
    /// <summary>
    /// Interaction logic for ModifyRoleControlAccess.xaml
    /// </summary>
    public partial class ModifyRoleControlAccess : Window
    {
        public ModifyRoleControlAccess(rolemoduleaccess rma)
        {
            InitializeComponent();
            DataContext = new ModifyRoleControlAccessVM(rma);
        }

        public List<rolecontrolaccess> Result
        {
            // The cast relies on DataContext still being the view model assigned in the
            // constructor.
            get { return ((ModifyRoleControlAccessVM)DataContext).localrolecontrolaccesses; }
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

    }

    class ModifyRoleControlAccessVM
    {
        public List<rolecontrolaccess> localrolecontrolaccesses { get; internal set; }
        public Utils.ItemsAndChecked<rolecontrolaccess> Controls { get; internal set; }

        public ModifyRoleControlAccessVM(rolemoduleaccess rma)
        {
            // ToList gives this dialog its own list, so adding or removing entries does not change
            // rma's collection. The entries themselves are the same objects.
            localrolecontrolaccesses = rma.rolecontrolaccesses.ToList();
            Controls = new Utils.ItemsAndChecked<rolecontrolaccess>(
                Modules.Items[rma.modulename].ModuleSubItems.Select(msi =>
                {
                    // SingleOrDefault throws if two existing entries share a control name. If none
                    // match, it returns null and a new entry is created below.
                    var rca = localrolecontrolaccesses.SingleOrDefault(rca2 => rca2.controlname == msi.Key);

                    if(rca == null)
                    {
                        rca = new rolecontrolaccess();
                        rca.modulename = rma.modulename;
                        rca.controlname = msi.Key;
                        rca.accesstype = ControlAccessType.inactive;
                    }

                    return rca;
                }),
                localrolecontrolaccesses);
        }
    }
}
