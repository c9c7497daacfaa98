// Stand-in for Z.EntityFramework.Plus (not served by the package feed): IncludeOptimized as EF's Include of the same path.
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Z.EntityFramework.Plus
{
    public static class IncludeOptimizedExtensions
    {
        /// <summary>
        /// Loads the related entities of the path with the query.
        /// </summary>
        public static IQueryable<T> IncludeOptimized<T, TProperty>(this IQueryable<T> query, Expression<Func<T, TProperty>> path) where T : class
        {
            return System.Data.Entity.QueryableExtensions.Include(query, path);
        }
    }
}
