using System;
using System.Linq.Expressions;

namespace Lantavex.Base
{
    public static class ExpressionExtensions
    {
        /// <summary>
        /// The predicate with its result negated; it stays translatable by LINQ providers.
        /// </summary>
        public static Expression<Func<T, bool>> Negate<T>(this Expression<Func<T, bool>> predicate)
        {
            return Expression.Lambda<Func<T, bool>>(Expression.Not(predicate.Body), predicate.Parameters);
        }
    }
}
