using JalnoTro;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Windows.Controls;

namespace Csbehere.Modules.WorkTimeChangesOverview
{
    /// <summary>
    /// Lists the changes of working time, newest first; a change opens in WorkTimeChangeV. The
    /// changes are a record of edits, so none is inserted or deleted here.
    /// </summary>
    internal class WorkTimeChangesOverviewVM : TableVMBase<worktimechange, WorkTimeChangeV, WorkTimeChangeVM>
    {
        public WorkTimeChangesOverviewVM(DataGrid maingrid) : base(maingrid)
        {
        }

        protected override void FillItems()
        {
            using (CsbehereDbContext dbctx = new CsbehereDbContext())
            {
                Items = new ObservableCollection<worktimechange>(dbctx.worktimechanges
                    .Include(w => w.person2).Include(w => w.area).Include(w => w.activity).Include(w => w.presauth.person)
                    .OrderByDescending(w => w.madeat));
            }
        }

        protected override string GenericTitle => Properties.Labels.ZmenyPracovniDoby;

        internal override bool CanInsert => false;
        internal override bool CanDelete => false;
    }
}
