/*
 * Item view model for one freeblockcat; its tab title joins the Label_freeblockcathegory resource
 * and the category name, as in Label: Name.
 */
using Lantavex.UI.Desktop;
using JalnoTro;
using System.Windows;

namespace Csbehere.Modules.FreeDayBlockCathegories
{
    public class FreeDayBlockCathegoryVM : ItemVMBase<freeblockcat>
    {
        public override string TabTitle
        {
            get
            {
                return string.Format("{0}: {1}", Application.Current.FindResource("Label_freeblockcathegory"), CurrentItem.name);
            }
        }
    }
}
