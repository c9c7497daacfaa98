using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.Entity;

namespace Lantavex.Entity
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Ties a navigation collection to the context's set: items added to or removed from the
        /// collection are added to or removed from the set, so they are saved with the context.
        /// </summary>
        public static void SetupNavigationProperty<T>(this ICollection<T> collection, DbSet<T> set) where T : class
        {
            if (collection is INotifyCollectionChanged ncc)
                ncc.CollectionChanged += (s, e) =>
                {
                    if (e.OldItems != null)
                        foreach (T item in e.OldItems)
                            set.Remove(item);
                    if (e.NewItems != null)
                        foreach (T item in e.NewItems)
                            set.Add(item);
                };
        }
    }
}
