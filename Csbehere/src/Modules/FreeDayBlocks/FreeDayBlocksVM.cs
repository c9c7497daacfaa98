/*
 * Table view model for freedayblock rows, editing each one through FreeDayBlockV and
 * FreeDayBlockVM via TableVMBase.
 */
using Lantavex.UI.Desktop;
using JalnoTro;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Csbehere.Properties;
using Z.EntityFramework.Plus;

namespace Csbehere.Modules.FreeDayBlocks
{
    public class FreeDayBlocksVM : TableVMBase<freedayblock, FreeDayBlockV, FreeDayBlockVM>
    {
        public FreeDayBlocksVM(DataGrid maingrid) : base (maingrid) { }

        protected override void FillItems()
        {
            using (var dbctx = new CsbehereDbContext())
            {
                // IncludeOptimized loads each block's category along with it, so freeblockcat can
                // still be read after this context is disposed, as DeleteWarning does.
                this.Items = new ObservableCollection<freedayblock>(dbctx.freedayblocks.IncludeOptimized(fb => fb.freeblockcat).OrderBy(fdb => fdb.name));
            }
        }

        protected override string GenericTitle
        {
            get
            {
                return (string)Application.Current.FindResource("Label_freedayblocks");
            }
        }

        protected override bool DeleteWarning()
        {
            // The confirmation names the categories of the selected blocks, not the blocks
            // themselves. Distinct drops repeats of the same category object, so two blocks from
            // one category list it once.
            return MessageBox.Show(string.Format(Csbehere.Properties.Labels.OpravduOdstranit_0_ZKategorie_1, ((string)Application.Current.FindResource("Label_freedayblocks")).ToLower(), string.Join(", ", SelectedItemsTyped.Select(si => si.freeblockcat).Distinct().Select(si => si.name))), Csbehere.Properties.Labels.PotvrzeniOdstraneni, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes;
        }
    }
}
