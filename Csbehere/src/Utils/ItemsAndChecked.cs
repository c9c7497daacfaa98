using System.Collections.Generic;
using System.Linq;

namespace Csbehere.Utils
{
    /// <summary>
    /// The check box rows of one list (a list, so that a grid can edit its rows); ItemChangedFlag tells
    /// whether any row changed.
    /// </summary>
    public class ItemsAndChecked<T> : List<ItemAndChecked<T>>
    {
        public ItemsAndChecked(IEnumerable<ItemAndChecked<T>> aitems) : base(aitems) { }

        /// <summary>
        /// One row per item, checked when the inner set holds it.
        /// </summary>
        public ItemsAndChecked(IEnumerable<T> all, ICollection<T> innerSet)
            : this(all.Select(i => new ItemAndChecked<T>(i, innerSet))) { }

        public bool ItemChangedFlag
        {
            get { return this.Any(i => i.ChangedFlag); }
            set { ForEach(i => i.ChangedFlag = value); }
        }
    }
}
