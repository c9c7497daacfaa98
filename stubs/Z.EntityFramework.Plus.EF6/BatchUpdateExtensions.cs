// Stand-in for Z.EntityFramework.Plus (not served by the package feed): batch Update as one UPDATE statement through EF, without loading entities.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Z.EntityFramework.Plus
{
    public static class BatchUpdateExtensions
    {
        /// <summary>
        /// Sets the members named in the factory (e.g. <c>x => new T { a = null }</c>) on the rows
        /// the query selects, straight in the database; returns the row count.
        /// </summary>
        public static int Update<T>(this IQueryable<T> query, Expression<Func<T, T>> updateFactory) where T : class
        {
            var objectQuery = BatchDeleteExtensions.ToObjectQuery(query);
            var table = StoreTable.Of(objectQuery);
            var command = table.StoreCommand();
            var parameters = new List<object>();
            var sets = new List<string>();
            foreach (var binding in ((MemberInitExpression)updateFactory.Body).Bindings.Cast<MemberAssignment>())
            {
                var p = command.CreateParameter();
                p.ParameterName = "zzu" + sets.Count;
                p.Value = Expression.Lambda(binding.Expression).Compile().DynamicInvoke() ?? DBNull.Value;
                parameters.Add(p);
                sets.Add("t.[" + table.Column(binding.Member.Name) + "] = @" + p.ParameterName);
            }
            parameters.AddRange(BatchDeleteExtensions.StoreParameters(command, objectQuery));

            var sql = "UPDATE t SET " + string.Join(", ", sets) + " FROM " + table.Name + " AS t INNER JOIN ("
                      + objectQuery.ToTraceString() + ") AS x ON " + table.KeyJoin;
            return objectQuery.Context.ExecuteStoreCommand(sql, parameters.ToArray());
        }
    }
}
