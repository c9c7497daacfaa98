// Stand-in for Z.EntityFramework.Plus (not served by the package feed): a future query runs through EF when it is first read.
using System.Linq;

namespace Z.EntityFramework.Plus
{
    public static class QueryFutureExtensions
    {
        /// <summary>Defers the query; it runs when the result is first enumerated.</summary>
        public static QueryFutureEnumerable<T> Future<T>(this IQueryable<T> query)
        {
            return new QueryFutureEnumerable<T>(query);
        }

        /// <summary>Defers a single-value query; it runs when Value is first read.</summary>
        public static QueryFutureValue<T> FutureValue<T>(this IQueryable<T> query)
        {
            return new QueryFutureValue<T>(query);
        }
    }
}
