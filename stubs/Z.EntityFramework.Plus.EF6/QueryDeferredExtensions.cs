// Stand-in for Z.EntityFramework.Plus (not served by the package feed): deferred forms of the immediate query methods.
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Z.EntityFramework.Plus
{
    public static class QueryDeferredExtensions
    {
        /// <summary>
        /// Here the query runs at first read and its result is kept; the library's Execute runs it
        /// again on each call.
        /// </summary>
        public static QueryDeferred<bool> DeferredAny<T>(this IQueryable<T> query) => new QueryDeferred<bool>(() => query.Any());

        public static QueryDeferred<T> DeferredSingle<T>(this IQueryable<T> query, Expression<Func<T, bool>> predicate) => new QueryDeferred<T>(() => query.Single(predicate));

        public static QueryDeferred<T> DeferredSingleOrDefault<T>(this IQueryable<T> query) => new QueryDeferred<T>(() => query.SingleOrDefault());

        public static QueryDeferred<T> DeferredSingleOrDefault<T>(this IQueryable<T> query, Expression<Func<T, bool>> predicate) => new QueryDeferred<T>(() => query.SingleOrDefault(predicate));
    }
}
