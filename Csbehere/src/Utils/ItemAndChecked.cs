using System.Collections.Generic;
using Lantavex.Base;

namespace Csbehere.Utils
{
    /// <summary>
    /// An item with a check box: checking puts the item into its inner set (an entity collection),
    /// unchecking takes it out.
    /// </summary>
    public class ItemAndChecked<T> : VMBase
    {
        public ItemAndChecked() { }

        public ItemAndChecked(T item, ICollection<T> innerSet)
        {
            Item = item;
            InnerSet = innerSet;
        }

        public T Item { get; set; }

        public ICollection<T> InnerSet { get; set; }

        /// <summary>
        /// Set by any change of Checked; the owner clears it after saving.
        /// </summary>
        public bool ChangedFlag { get; set; }

        public bool Checked
        {
            get { return InnerSet != null && InnerSet.Contains(Item); }
            set
            {
                if (value == Checked) return;
                if (value) InnerSet.Add(Item);
                else InnerSet.Remove(Item);
                ChangedFlag = true;
                RaisePropertyChanged(nameof(Checked));
            }
        }
    }
}
