// Stand-in for Z.EntityFramework.Plus (not served by the package feed): IncludeOptimized loads the navigation through EF's own Include.
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Z.EntityFramework.Plus
{
    public static class QueryIncludeOptimizedExtensions
    {
        public static IQueryable<T> IncludeOptimized<T, TChild>(this IQueryable<T> query, Expression<Func<T, TChild>> navigation) where T : class
        {
            return query.Include(navigation);
        }
    }
}
