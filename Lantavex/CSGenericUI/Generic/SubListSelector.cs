using System.Collections.Generic;
using System.Linq;
using Lantavex.Base;

namespace Lantavex.UI.Generic
{
    /// <summary>
    /// Lets the user pick a subset of All with check boxes: checking an item adds it to Selected, unchecking removes
    /// it; a change of Selected made elsewhere shows in the check boxes.
    /// </summary>
    public class SubListSelector<T> : VMBase
    {
        private readonly ObservableRangeCollection<T> _selected;

        public SubListSelector(IEnumerable<T> all, ObservableRangeCollection<T> selected)
        {
            _selected = selected;
            Items = all.Select(i => new CheckableItem(this, i)).ToList();
            selected.CollectionChanged += (s, e) =>
            {
                foreach (var i in Items) i.RaisePropertyChanged(nameof(CheckableItem.IsChecked));
                RaisePropertyChanged(nameof(AllChecked));
            };
        }

        public IReadOnlyList<CheckableItem> Items { get; }

        /// <summary>
        /// True when every item is checked, false when none is, null otherwise; setting it checks or unchecks all
        /// items at once.
        /// </summary>
        public bool? AllChecked
        {
            get
            {
                var n = Items.Count(i => i.IsChecked);
                return n == 0 ? false : n == Items.Count ? true : (bool?)null;
            }
            set
            {
                if (value.HasValue) _selected.ReplaceRange(value.Value ? Items.Select(i => i.Item).ToList() : new List<T>());
            }
        }

        public class CheckableItem : VMBase
        {
            private readonly SubListSelector<T> _owner;

            internal CheckableItem(SubListSelector<T> owner, T item)
            {
                _owner = owner;
                Item = item;
            }

            public T Item { get; }

            public bool IsChecked
            {
                get => _owner._selected.Contains(Item);
                set
                {
                    if (value == IsChecked) return;
                    if (value) _owner._selected.Add(Item);
                    else _owner._selected.Remove(Item);
                }
            }
        }
    }
}
