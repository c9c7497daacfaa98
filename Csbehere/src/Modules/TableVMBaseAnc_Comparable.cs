/*
 * Table view-model base for items that can compare their own keys. Selection matches rows by key
 * equality. Deletion ORs the key predicates of the whole batch into one query and removes the rows
 * with a single batch delete. It throws when the number of deleted rows differs from the number of
 * items.
 */
using JalnoTro;
using Lantavex.Base;
using Lantavex.Entity;
using Lantavex.UI.Desktop;
using Csbehere.Properties;
using Csbehere.Utils;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using Z.EntityFramework.Plus;


namespace Csbehere.Modules
{
    public abstract class TableVMBaseAnc_Comparable<ItemClass> : TableVMBaseAnc<ItemClass>, ICanSelect<ItemClass>
        where ItemClass : class, IKeyEquatable<ItemClass>, new()

    {
        protected TableVMBaseAnc_Comparable() { }

        [Obsolete("use parameterless constructor and MainGridStyleNew")]
        protected TableVMBaseAnc_Comparable(DataGrid maingrid) : base(maingrid) { }

        


        public void SelectItem(ItemClass value)
        {
            // A null item has no key to compare, so it is rejected before reaching the base
            // selection.
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            
            base.SelectItem(value.KeyEquals);
        }

        protected override void RemoveItemsFromDB(CsbehereDbContext ctx, List<ItemClass> items)
        {
            // The list must be non-empty, or First throws. For items A, B and C, the predicate
            // becomes keyA OR keyB OR keyC.
            var pred = items.First().GetKeyComparer();
            foreach (var i in items.Skip(1))
            {
                pred = pred.OrElse(i.GetKeyComparer());
            }
            // Take(items.Count + 1) caps the delete while leaving room for one extra row. If the
            // predicate matches more rows than expected, the count comes back as Count + 1 and
            // triggers the mismatch.
            var del = ctx.Set<ItemClass>().Where(pred).Take(items.Count + 1).Delete();
            // Duplicate items also end up here: two equal items match one row, which gives a count
            // of 1 against 2.
            if (del != items.Count)
            {
                throw new ApplicationException(string.Format(Labels.SmazaniSelhalo, del, items.Count));
            }
        }
    }
}
