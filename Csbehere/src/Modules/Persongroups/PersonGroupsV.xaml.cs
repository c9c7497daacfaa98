/*
 * Lists person groups in a table and handles their deletion prompt. The view passes the inner grid
 * of maingridandstats to the view model, which loads the groups with their persons and roles and
 * opens PersonGroupV with PersonGroupVM for single items. ItemShowerAttribute links this view to
 * the persongroup type.
 */
using Lantavex.UI.Desktop;
using Csbehere.Utils;
using JalnoTro;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.Modules.Persongroups
{
    /// <summary>
    /// Interaction logic for PersonGroupsV.xaml
    /// </summary>
    [PersonGroupsModuleInfo]
    [Utils.ItemShowerAttribute(typeof(persongroup))]
    public partial class PersonGroupsV : UserControl
    {
        public PersonGroupsV()
        {
            InitializeComponent();
            this.DataContext = new PersonGroupsVM(maingridandstats.InnerGrid);
        }

    }

    public class PersonGroupsVM : TableVMBase<persongroup, PersonGroupV, PersonGroupVM>
    {
        public PersonGroupsVM(DataGrid maingrid) : base(maingrid)
        {
        }

        protected override string GenericTitle => (string)Application.Current.FindResource("Label_persongroups");

        protected override void FillItems()
        {
            // Persons and roles are included because the entities are used after the context is
            // disposed.
            using (var dbctx = new CsbehereDbContext())
            {
                Items = new System.Collections.ObjectModel.ObservableCollection<persongroup>(
                    dbctx.persongroups.Include(pg => pg.persons).Include(pg => pg.roles).OrderBy(pg => pg.name)
                    );
            }
        }

        protected override bool DeleteWarning()
        {
            using (var dbctx = new CsbehereDbContext())
            {
                var groupnrn = SelectedItemsTyped.Select(pg => pg.persongroupid).ToArray();
                // Finds the first selected group that still has members. Only that group's name
                // goes into the warning, even when several selected groups have members.
                var ppl = dbctx.persongroups.FirstOrDefault(pg => groupnrn.Any(pgnr => pgnr == pg.persongroupid) && pg.persons.Any());
                if(ppl != null)
                {
                    return System.Windows.MessageBox.Show("Milý Obi-Wane... Třída " + ppl.name + ", kterou se chystáš zrušit není prázdná. I přes to si přeješ tuto třídu smazat?", 
                        "Odstranění tříd", MessageBoxButton.YesNo) == MessageBoxResult.Yes;
                }

                // When no selected group has members, the prompt lists every selected name, joined
                // with commas.
                return System.Windows.MessageBox.Show("Opravdu si přejete odstranit skupinu/y " 
                                                      + string.Join(", ", SelectedItemsTyped.Select(i => i.name))
                                                      + "?", "Odstranění skupin",
                                                      MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes;
            }

        }
    }
}
