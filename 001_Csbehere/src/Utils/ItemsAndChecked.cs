using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Csbehere.Utils
{
    /// <summary>
    /// The check box rows of one list; ItemChangedFlag tells whether any row changed.
    /// </summary>
    public class ItemsAndChecked<T> : IEnumerable<ItemAndChecked<T>>
    {
        private readonly List<ItemAndChecked<T>> items;

        public ItemsAndChecked(IEnumerable<ItemAndChecked<T>> aitems)
        {
            items = aitems.ToList();
        }

        /// <summary>
        /// One row per item, checked when the inner set holds it.
        /// </summary>
        public ItemsAndChecked(IEnumerable<T> all, ICollection<T> innerSet)
            : this(all.Select(i => new ItemAndChecked<T>(i, innerSet))) { }

        public bool ItemChangedFlag
        {
            get { return items.Any(i => i.ChangedFlag); }
            set { items.ForEach(i => i.ChangedFlag = value); }
        }

        public IEnumerator<ItemAndChecked<T>> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
