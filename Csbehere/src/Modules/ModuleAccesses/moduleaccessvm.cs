/*
 * Edits which roles can use one module. For every role, the view model pairs that role's stored
 * access row, or a new blacklist row, with a checked state. A command opens a dialog to pick a
 * role's controls and then refreshes that role's control list text. Save derives each checked
 * state from the access level. The change flag is cleared only when the base save succeeds.
 */
using Lantavex.UI.Generic;
using JalnoTro;
using Csbehere.Modules.Roles;
using Csbehere.Utils;
using MilaLio.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Csbehere.Modules.ModuleAccesses
{
    internal class ModuleAccessVM : ItemVMBase<ModuleName>
    {
        private ItemsAndChecked<rolemoduleaccess> _moduleRoles;
        private RelayCommand<RoleModuleControlAccess> _modifysubitems;

        /// <returns>Seznam všech rolí s jejich přístupem k modulu</returns>
        public ItemsAndChecked<rolemoduleaccess> ModuleRoles
        {
            get
            {
                // Built once per view model. It runs one lookup query per role, so the list holds
                // exactly one entry per role.
                if (this._moduleRoles == null)
                {
                    List<ItemAndChecked<rolemoduleaccess>> mr = new List<ItemAndChecked<rolemoduleaccess>>();
                    foreach (role r in dbctx.roles)
                    {
                        rolemoduleaccess f = dbctx.rolemoduleaccesses.FirstOrDefault(rm => rm.modulename == this.CurrentItem.Name && rm.roleid == r.roleid);
                        // When the role has no stored row for this module, a new unsaved row with
                        // BlackList subitem access stands in for it. The context's Local set is
                        // passed along with it.
                        mr.Add(new RoleModuleControlAccess(f ?? new rolemoduleaccess
                        {
                            role = r,
                            modulename = this.CurrentItem.Name,
                            roleid = r.roleid,
                            subitemaccesstype = SubItemAccessType.BlackList
                        }, dbctx.rolemoduleaccesses.Local));
                    }
                    this._moduleRoles = new ItemsAndChecked<rolemoduleaccess>(mr);
                }
                return this._moduleRoles;
            }
        }


        /// <returns>Text v závorce za modulem v záhlaví tabu</returns>
        public string ModuleSubItems
        {
            get
            {
                var mod = Modules.Items[CurrentItem.Name];
                if (mod.ModuleSubItems != null)
                {
                    // Subitem captions are sorted by value and joined, so {x: "B", y: "A"} gives
                    // "A, B". It is null when the module defines no subitems.
                    return string.Join(", ", mod.ModuleSubItems.OrderBy(p => p.Value).Select(p => p.Value));
                }
                return null;
            }
        }
        /// <returns>Jestli má modul podkomponenty pro řízení rolí</returns>
        public bool ModuleHasSubItems => Modules.Items[CurrentItem.Name].ModuleSubItems?.Count > 0;
        /// <returns>Slovník všech možných úrovní přístupu k modulu</returns>
        public Dictionary<short, string> AccessLevels => Modules.AccessLevelNamesForView(Modules.Items[CurrentItem.Name].view);

        public override string TabTitle => "Modul: " + Modules.Items[CurrentItem.Name].Caption;

        public RelayCommand<RoleModuleControlAccess> ModifySubItems => this._modifysubitems ?? (this._modifysubitems = new RelayCommand<RoleModuleControlAccess>((RoleModuleControlAccess rma) => this.DoModifySubItems(rma)));

        private void DoModifySubItems(RoleModuleControlAccess rma)
        {
            ModifyRoleControlAccess mrca = new ModifyRoleControlAccess(rma.Item);
            // ShowDialog returns bool?, so a null result would make the cast throw. Only true
            // applies the dialog's result.
            if ((bool)mrca.ShowDialog())
            {
                rma.Item.rolecontrolaccesses = mrca.Result;
                // The role's control access list was replaced, so its summary text must be
                // re-raised to refresh the binding.
                rma.ControlModuleAccessesChanged();
            }
        }

        public bool HasSubItems => Modules.Items[CurrentItem.Name].ModuleSubItems?.Count > 0;

        protected override ModuleName TryGetItemForEdit(ModuleName a)
        {
            // Returns the passed module unchanged, with no reload from the database.
            return a;
        }

        protected override bool Save()
        {
            // Checked is recomputed before saving: access level 0 gives unchecked, and any
            // positive level gives checked.
            this.ModuleRoles.ForEach(mr => mr.Checked = mr.Item.accesslevel > 0);
            if (base.Save())
            {
                this.ModuleRoles.ItemChangedFlag = false;
                return true;
            }
            return false;
        }


        public class RoleModuleControlAccess : ItemAndChecked<rolemoduleaccess>
        {
            public RoleModuleControlAccess(rolemoduleaccess item, ICollection<rolemoduleaccess> InnerSet) : base(item, InnerSet) { }

            public void ControlModuleAccessesChanged()
            {
                RaisePropertyChanged(nameof(ControlModuleAccesses));
            }

            public string ControlModuleAccesses
            {
                get
                {
                    string mod = Item.modulename;
                    var c = Item.rolecontrolaccesses;
                    var dict = Modules.Items[mod].ModuleSubItems;
                    if (dict != null)
                    {
                        // Every controlname must be a key of the module's subitems, or the lookup
                        // throws KeyNotFoundException. Names keep the order of
                        // rolecontrolaccesses.
                        return string.Join(", ", c.Select(rca => dict[rca.controlname]));
                    }
                    else
                    {
                        if (c.Any())
                            throw new System.InvalidOperationException("No controls expected");
                        return null;
                    }
                }
            }
        }
    }
}
