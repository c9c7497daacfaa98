using System;
using System.Collections.Generic;
using System.Linq;

namespace Lantavex.Base
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// The sequence followed by one more item.
        /// </summary>
        public static IEnumerable<T> Concat<T>(this IEnumerable<T> source, T item)
        {
            foreach (var i in source)
                yield return i;
            yield return item;
        }

        public static TimeSpan Sum<T>(this IEnumerable<T> source, Func<T, TimeSpan> selector)
        {
            var sum = TimeSpan.Zero;
            foreach (var i in source)
                sum += selector(i);
            return sum;
        }

        public static NullingDictionary<TKey, TValue> ToNullingDictionary<T, TKey, TValue>(this IEnumerable<T> source, Func<T, TKey> keySelector, Func<T, TValue> valueSelector) where TValue : struct
        {
            var dict = new NullingDictionary<TKey, TValue>();
            foreach (var i in source)
                dict.Add(keySelector(i), valueSelector(i));
            return dict;
        }

        public static DefaultingDictionary<TKey, TValue> ToDefaultingDictionary<T, TKey, TValue>(this IEnumerable<T> source, Func<T, TKey> keySelector, Func<T, TValue> valueSelector, TValue defaultValue = default(TValue))
        {
            var dict = new DefaultingDictionary<TKey, TValue>(defaultValue);
            foreach (var i in source)
                dict.Add(keySelector(i), valueSelector(i));
            return dict;
        }

        /// <summary>
        /// Each item paired with what the selector gives for it, leaving out the items it gives
        /// null for.
        /// </summary>
        public static IEnumerable<(T, TResult)> WhereNotNull<T, TResult>(this IEnumerable<T> source, Func<T, TResult> selector) where TResult : class
        {
            foreach (var i in source)
            {
                var r = selector(i);
                if (r != null)
                    yield return (i, r);
            }
        }

        /// <summary>
        /// The items that are not null.
        /// </summary>
        public static IEnumerable<T> WhereNotNull<T>(this IEnumerable<T> source) where T : class => source.Where(i => i != null);

        /// <summary>
        /// The values as nullable, e.g. for Contains against a nullable column.
        /// </summary>
        public static IEnumerable<T?> MakeNullable<T>(this IEnumerable<T> source) where T : struct => source.Select(i => (T?)i);

        /// <summary>
        /// The only element, or null when there is none or more than one.
        /// </summary>
        public static T? SingleOrNull<T>(this IEnumerable<T> source) where T : struct
        {
            var two = source.Take(2).ToList();
            return two.Count == 1 ? two[0] : (T?)null;
        }
    }
}
