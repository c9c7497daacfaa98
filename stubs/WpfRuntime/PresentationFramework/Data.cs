// Stand-in for WPF's collection views where no WPF exists (Mono): the default view of a collection, filtered
// and sorted as its callers set it; no grouping, editing or dispatcher.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;

namespace System.Windows.Data
{
    public partial class CollectionViewSource
    {
        private static readonly ConditionalWeakTable<object, CollectionView> views = new ConditionalWeakTable<object, CollectionView>();

        /// <summary>
        /// One view for each collection, made on first use.
        /// </summary>
        public static ICollectionView GetDefaultView(object source) =>
            source == null ? null : views.GetValue(source, s => s is IList l ? new ListCollectionView(l) : new CollectionView((IEnumerable)s));
    }

    public partial class ListCollectionView
    {
        public ListCollectionView(IList list) : base(list) { }
    }

    public partial class CollectionView : ICollectionView
    {
        private Predicate<object> filter;
        private object[] view;

        public CollectionView(IEnumerable collection)
        {
            SourceCollection = collection;
            SortDescriptions = new SortDescriptionCollection();
            ((INotifyCollectionChanged)SortDescriptions).CollectionChanged += (s, e) => Refresh();
            if (collection is INotifyCollectionChanged n) n.CollectionChanged += (s, e) => Refresh();
        }

        public IEnumerable SourceCollection { get; }
        public SortDescriptionCollection SortDescriptions { get; }
        public ObservableCollection<GroupDescription> GroupDescriptions { get; } = new ObservableCollection<GroupDescription>();
        public ReadOnlyObservableCollection<object> Groups => null;
        public CultureInfo Culture { get; set; }
        public bool CanFilter => true;
        /// <summary>
        /// Unlike WPF, where a plain CollectionView over a non-list cannot sort, every view sorts
        /// here.
        /// </summary>
        public bool CanSort => true;
        public bool CanGroup => false;

        public Predicate<object> Filter
        {
            get => filter;
            set { filter = value; Refresh(); }
        }

        private object[] View => view ?? (view = Build());

        private object[] Build()
        {
            var items = SourceCollection.Cast<object>().Where(i => filter == null || filter(i));
            IOrderedEnumerable<object> sorted = null;
            foreach (var sd in SortDescriptions)
            {
                // Keys come from one property found by reflection and compared by the default
                // comparer; unlike WPF, dotted paths give null and Culture is ignored.
                Func<object, object> key = i => i?.GetType().GetProperty(sd.PropertyName)?.GetValue(i);
                sorted = sorted == null
                    ? (sd.Direction == ListSortDirection.Ascending ? items.OrderBy(key) : items.OrderByDescending(key))
                    : (sd.Direction == ListSortDirection.Ascending ? sorted.ThenBy(key) : sorted.ThenByDescending(key));
            }
            return (sorted ?? items).ToArray();
        }

        public void Refresh()
        {
            view = null;
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Unlike WPF, this defers nothing: each change still refreshes at once, and disposing
        /// refreshes once more.
        /// </summary>
        public IDisposable DeferRefresh() => new Deferred(this);

        private sealed class Deferred : IDisposable
        {
            private readonly CollectionView owner;
            public Deferred(CollectionView v) { owner = v; }
            public void Dispose() => owner.Refresh();
        }

        public IEnumerator GetEnumerator() => View.GetEnumerator();
        public bool Contains(object item) => View.Contains(item);
        public bool IsEmpty => View.Length == 0;

        /// <summary>
        /// Starts before the first item; WPF makes the first item current.
        /// </summary>
        public int CurrentPosition { get; private set; } = -1;
        public object CurrentItem => CurrentPosition >= 0 && CurrentPosition < View.Length ? View[CurrentPosition] : null;
        public bool IsCurrentBeforeFirst => CurrentPosition < 0;
        public bool IsCurrentAfterLast => CurrentPosition >= View.Length;

        public bool MoveCurrentToPosition(int position)
        {
            CurrentChanging?.Invoke(this, new CurrentChangingEventArgs(false));
            // Out-of-range positions are clamped, where WPF throws.
            CurrentPosition = Math.Max(-1, Math.Min(position, View.Length));
            CurrentChanged?.Invoke(this, EventArgs.Empty);
            return CurrentItem != null;
        }

        public bool MoveCurrentTo(object item) => MoveCurrentToPosition(Array.IndexOf(View, item));
        public bool MoveCurrentToFirst() => MoveCurrentToPosition(0);
        public bool MoveCurrentToLast() => MoveCurrentToPosition(View.Length - 1);
        public bool MoveCurrentToNext() => MoveCurrentToPosition(CurrentPosition + 1);
        public bool MoveCurrentToPrevious() => MoveCurrentToPosition(CurrentPosition - 1);

        public event EventHandler CurrentChanged;
        public event CurrentChangingEventHandler CurrentChanging;
        public event NotifyCollectionChangedEventHandler CollectionChanged;
    }
}
