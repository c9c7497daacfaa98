/*
 * Extends ObservableCollection so that ReplaceRange can swap in all new content with a single
 * Reset notification instead of one event per removed or added item.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Lantavex.UI.Generic
{
    /// <summary>
    /// An observable collection whose whole content can be replaced with one change notification.
    /// </summary>
    public class ObservableRangeCollection<T> : ObservableCollection<T>
    {
        public ObservableRangeCollection() { }

        public ObservableRangeCollection(IEnumerable<T> items) : base(items) { }

        public void ReplaceRange(IEnumerable<T> items)
        {
            // CheckReentrancy throws when a CollectionChanged handler changes the collection.
            // Items is the inner list, so clearing and refilling it raise nothing; listeners hear
            // only the three notices below.
            CheckReentrancy();
            Items.Clear();
            foreach (var i in items) Items.Add(i);
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
