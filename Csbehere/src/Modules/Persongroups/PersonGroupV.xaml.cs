/*
 * Provides the editor for one person group, where members and roles are picked from checklists.
 * Each checklist is built on first access from the shared context, pairing all persons or all
 * roles with the group's current ones. After a successful save, the checklists' change flags are
 * cleared. An extra "save and new" button is offered while the item is new.
 */
using Lantavex.UI.Desktop;
using Csbehere.Utils;
using JalnoTro;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Csbehere.Modules.Persongroups
{
    /// <summary>
    /// Interaction logic for PersonGroupV.xaml
    /// </summary>
    public partial class PersonGroupV : UserControlBase
    {
        public PersonGroupV()
        {
            InitializeComponent();
        }
        
        private void UserControlBase_Loaded(object sender, RoutedEventArgs e)
        {
            
        }
    }

    public class PersonGroupVM : ItemVMBase<persongroup>
    {
        public Csbehere.Utils.ItemsAndChecked<person> GroupPeople
        {
            get
            {
                // Built once per view model from CurrentItem at first access, so CurrentItem must
                // already be set; persons come with their team loaded.
                if (_groupPeople == null)
                {
                    _groupPeople = new Csbehere.Utils.ItemsAndChecked<person>(dbctx.persons.Include(p=>p.team).ToList(), CurrentItem.persons);                    
                }
                return _groupPeople;
            }
        }
        Csbehere.Utils.ItemsAndChecked<person> _groupPeople;

        public Csbehere.Utils.ItemsAndChecked<role> GroupRole
        {
            get
            {
                if (_groupRole == null)
                {
                    // Roles are offered in name order and marked from the group's current roles.
                    _groupRole = new Utils.ItemsAndChecked<role>(dbctx.roles.OrderBy(r=>r.name).ToList(), CurrentItem.roles);
                }
                return _groupRole;
            }
        }
        Csbehere.Utils.ItemsAndChecked<role> _groupRole;

        public override string TabTitle => (string)Application.Current.FindResource("Label_persongroup") + ": " + CurrentItem.name;

        protected override bool Save()
        {
            if(base.Save())
            {
                // Clearing the flags after a successful save stops both checklists from still
                // reporting unsaved changes.
                GroupPeople.ItemChangedFlag = false;
                GroupRole.ItemChangedFlag = false;
                return true;
            }
            return false;
        }

        protected override void CreateContextButtons(List<ButtonData> list)
        {
            base.CreateContextButtons(list);
            // Inserted directly after the save-and-close button; if that button is missing,
            // FindIndex gives -1 and the new button goes first. IsVisible takes IsNew as it is
            // when the buttons are created.
            list.Insert(list.FindIndex(bd => bd.Command == SaveAndCloseCommand) + 1, new ButtonData()
            {
                Command = SaveAddAnotherItem,
                Key = Key.N,
                Label = "Uložit a nový",
                Drawing = (System.Windows.Media.Drawing)Application.Current.FindResource("DG_New"),
                Modifiers = ModifierKeys.Control,
                IsVisible = IsNew,
            });
        }
    }
}
