using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Lantavex.Base;

namespace MilaLio.Utils
{
    public static class LinqExtensions
    {
        #region copied from PickPairs solution
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            var knownKeys = new HashSet<TKey>();
            foreach (TSource element in source)
            {
                if (knownKeys.Add(keySelector(element)))
                    yield return element;
            }
        }

        /// <summary>
        /// Performs the specified action on each element of the <see cref="IEnumerable`1" />.
        /// </summary>
        /// <param name="enumeration">The enumeration.</param>
        /// <param name="action">The <see cref="Action`1" /> delegate to perform on each element of the <see cref="IEnumerable`1" />.</param>
        public static void ForEach<T>(this IEnumerable<T> enumeration, Action<T> action)
        {
            foreach (T item in enumeration)
            {
                action(item);
            }
        }

        /// <summary>
        /// Removes items by condition from the observable collection
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="coll"></param>
        /// <param name="condition"></param>
        /// <returns>Count of removed items.</returns>
        public static int Remove<T>(this ObservableCollection<T> coll, Func<T, bool> condition)
        {
            var itemsToRemove = coll.Where(condition).ToList();

            foreach (var itemToRemove in itemsToRemove)
            {
                coll.Remove(itemToRemove);
            }

            return itemsToRemove.Count;
        }

        /// <summary>
        /// Vyberě prvek z neprázdné posloupnosti, který dává nejmenší hodnotu zadaného atributu. Pokud je posloupnost prázdná, vrátí <see langword="null"/>. Původně z Pick Pairs solution
        /// </summary>
        /// <remarks>Optimized to return the first found element, not allocating on the heap nor caching the elements. False, it caches only needed elements, to return them when actual minimum changes.</remarks>
        public static TSource MinBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> selector)
        {
            return source.MinBy<TSource, TKey>(selector, null);
        }

        public static TSource MinBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> selector, IComparer<TKey> comparer)
        {
            if (source == null) throw new ArgumentNullException("source");
            if (selector == null) throw new ArgumentNullException("selector");
            comparer = comparer ?? Comparer<TKey>.Default;

            using (var sourceIterator = source.GetEnumerator())
            {
                if (!sourceIterator.MoveNext())
                {
                    return default(TSource);
                }
                var min = sourceIterator.Current;
                var minKey = selector(min);
                while (sourceIterator.MoveNext())
                {
                    var candidate = sourceIterator.Current;
                    var candidateProjected = selector(candidate);
                    if (comparer.Compare(candidateProjected, minKey) < 0)
                    {
                        min = candidate;
                        minKey = candidateProjected;
                    }
                }
                return min;
            }
        }

        /// <summary>
        /// Vyberě prvek z neprázdné posloupnosti, který dává největší hodnotu zadaného atributu. Pokud je posloupnost prázdná, vrátí <see langword="null"/>. Původně z Pick Pairs solution
        /// </summary>
        /// <remarks>Optimized to return the first found element, not allocating on the heap nor caching the elements. False, it caches only needed elements, to return them when actual minimum changes. But this version it caches only needed elements, to return them when actual maximum changes.</remarks>
        public static TSource MaxBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> selector)
        {
            return source.MaxBy<TSource, TKey>(selector, null);
        }

        public static TSource MaxBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> selector, IComparer<TKey> comparer)
        {
            if (source == null) throw new ArgumentNullException("source");
            if (selector == null) throw new ArgumentNullException("selector");
            comparer = comparer ?? Comparer<TKey>.Default;

            using (var sourceIterator = source.GetEnumerator())
            {
                if (!sourceIterator.MoveNext())
                {
                    return default(TSource);
                }
                var max = sourceIterator.Current;
                var maxKey = selector(max);
                while (sourceIterator.MoveNext())
                {
                    var candidate = sourceIterator.Current;
                    var candidateProjected = selector(candidate);
                    if (comparer.Compare(candidateProjected, maxKey) > 0)
                    {
                        max = candidate;
                        maxKey = candidateProjected;
                    }
                }
                return max;
            }
        }
        #endregion
        /// <summary>
        /// Returns true if enumerable is null or there are no items.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="enumerable"></param>
        /// <returns></returns>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> enumerable)
        {
            return enumerable == null || !enumerable.Any();
        }

        /// <summary>
        /// Returns default if enumerable does not contain one (And only one) value
        /// </summary>
        public static T DefaultIfNotSingle<T>(this IEnumerable<T> items)
        {
            using (var enumerator = items.GetEnumerator())
            {
                if (enumerator.MoveNext())
                {
                    T firstItem = enumerator.Current;
                    if (!enumerator.MoveNext()) // No more items, so there is just one - and thats what we want
                        return firstItem;
                    else // There are more items
                        return default(T);
                }
                return default(T);
            }
        }
    }
}
