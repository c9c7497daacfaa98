using System.Collections.Generic;
using System.Linq;

namespace Lantavex.Base
{
    /// <summary>
    /// Offers every item of a list as a check box whose state is kept in the selected collection:
    /// checking adds the item there, unchecking removes it (null items included).
    /// </summary>
    public class SubListSelector<T>
    {
        public List<Checkable> Items { get; }

        public SubListSelector(IEnumerable<T> all, ObservableRangeCollection<T> selected)
        {
            Items = all.Select(i => new Checkable(i, selected)).ToList();
        }

        public class Checkable : VMBase
        {
            private readonly ObservableRangeCollection<T> selected;

            public T Item { get; }

            public Checkable(T item, ObservableRangeCollection<T> aselected)
            {
                Item = item;
                selected = aselected;
            }

            public bool IsChecked
            {
                get { return selected.Contains(Item); }
                set
                {
                    if (value == IsChecked)
                        return;
                    if (value)
                        selected.Add(Item);
                    else
                        selected.Remove(Item);
                    RaisePropertyChanged();
                }
            }
        }
    }
}
