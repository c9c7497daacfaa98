// Stand-in for Z.EntityFramework.Plus (not served by the package feed): IncludeOptimized loads the
// navigation path with the query through EF's Include (one query instead of the library's split queries).
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Z.EntityFramework.Plus
{
    public static class IncludeOptimizedExtensions
    {
        public static IQueryable<T> IncludeOptimized<T, TProperty>(this IQueryable<T> query, Expression<Func<T, TProperty>> navigationPath) where T : class
        {
            return query.Include(navigationPath);
        }
    }
}
