/*
 * Table view model for freeblockcat rows, editing each one through FreeDayBlockCathegoryV and
 * FreeDayBlockCathegoryVM via TableVMBase. Its titles come from application resources.
 */
using Lantavex.UI.Desktop;
using JalnoTro;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.Modules.FreeDayBlockCathegories
{
    public class FreeDayBlockCathegoriesVM : TableVMBase<freeblockcat, FreeDayBlockCathegoryV, FreeDayBlockCathegoryVM>
    {
        public FreeDayBlockCathegoriesVM(DataGrid maingrid) : base (maingrid)
        {

        }

        protected override string GenericTitle
        {
            get
            {
                return (string)Application.Current.FindResource("Label_freeblockcathegories");
            }
        }

        protected override bool DeleteWarning()
        {
            // Asks a Yes/No question that names every selected category; the method returns true
            // only when the answer is Yes.
            return MessageBox.Show("Opravdu si přejete odstranit " + (string)Application.Current.FindResource("Label_freeblockcathegory") + " " + string.Join(", ", SelectedItemsTyped.Select(i => i.name)) + "?", "Odstranění " + (string)Application.Current.FindResource("Label_freeblockcathegory"), MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes;
        }

        protected override void FillItems()
        {
            // A short-lived context loads all categories sorted by name into a new collection and
            // is disposed once the list is built.
            using (var dbctx = new CsbehereDbContext())
            {
                base.Items = new ObservableCollection<freeblockcat>(dbctx.freeblockcats.OrderBy(fbc => fbc.name));
            }
        }
    }
}
