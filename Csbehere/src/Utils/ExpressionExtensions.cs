/*
 * Merges two predicate expressions into one lambda with AND or OR, so separately built filters can
 * be passed as a single expression to a LINQ provider. Both methods create a fresh parameter and
 * rewrite each body to use it. This is needed because each input lambda has its own parameter
 * object, and a body that still refers to a parameter absent from the new lambda can be neither
 * compiled nor translated.
 */
using System;
using System.Linq.Expressions;

namespace Csbehere.Utils {
    //https://stackoverflow.com/questions/457316/combining-two-expressions-expressionfunct-bool
    public static class ExpressionExtensions {
        /// <summary>
        /// Combine two lambda expression to one
        /// </summary>
        /// <typeparam name="T">Type of lambda expression</typeparam>
        /// <param name="expr1">Lambda expression</param>
        /// <param name="expr2">Lambda expression</param>
        /// <returns></returns>
        public static Expression<Func<T, bool>> AndAlso<T>(
            this Expression<Func<T, bool>> expr1,
            Expression<Func<T, bool>> expr2) {
            // The parameter has no name; only its identity matters to the rewritten bodies.
            var parameter = Expression.Parameter(typeof(T));
            var leftVisitor = new ReplaceExpressionVisitor(expr1.Parameters[0], parameter);
            var left = leftVisitor.Visit(expr1.Body);

            var rightVisitor = new ReplaceExpressionVisitor(expr2.Parameters[0], parameter);
            var right = rightVisitor.Visit(expr2.Body);

            // Example: x => x.A > 1 with y => y.B < 5 gives p => p.A > 1 && p.B < 5, with the
            // right side evaluated only when the left is true.
            return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(left, right), parameter);
        }

        /// <summary>
        /// Replaces parameter expression when visited
        /// </summary>
        private class ReplaceExpressionVisitor
            : ExpressionVisitor {
            private readonly Expression _oldValue;
            private readonly Expression _newValue;

            public ReplaceExpressionVisitor(Expression oldValue, Expression newValue) {
                _oldValue = oldValue;
                _newValue = newValue;
            }

            public override Expression Visit(Expression node) {
                // Expression does not overload ==, so this is reference identity: only the exact
                // parameter instance of the source lambda is replaced, and another parameter with
                // the same name or type is left alone.
                if (node == _oldValue)
                    return _newValue;
                // Any other node is visited normally, so replacements reach nested subexpressions.
                return base.Visit(node);
            }
        }

        /// <summary>
        /// Combine two lambda expression to one
        /// </summary>
        /// <typeparam name="T">Type of lambda expression</typeparam>
        /// <param name="expr1">Lambda expression</param>
        /// <param name="expr2">Lambda expression</param>
        /// <returns></returns>
        public static Expression<Func<T, bool>> OrElse<T>(
            this Expression<Func<T, bool>> expr1,
            Expression<Func<T, bool>> expr2) {
            var parameter = Expression.Parameter(typeof(T));

            var leftVisitor = new ReplaceExpressionVisitor(expr1.Parameters[0], parameter);
            var left = leftVisitor.Visit(expr1.Body);

            var rightVisitor = new ReplaceExpressionVisitor(expr2.Parameters[0], parameter);
            var right = rightVisitor.Visit(expr2.Body);

            // Example: x => x.A > 1 with y => y.B < 5 gives p => p.A > 1 || p.B < 5, with the
            // right side evaluated only when the left is false.
            return Expression.Lambda<Func<T, bool>>(Expression.OrElse(left, right), parameter);
        }
    }
}
