// Stand-in for Z.EntityFramework.Plus (not served by the package feed): batch Update as one UPDATE statement through EF, without loading entities.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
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
            var context = objectQuery.Context;
            var workspace = context.MetadataWorkspace;

            var entityType = workspace.GetItems<EntityType>(DataSpace.CSpace).Single(t => t.Name == typeof(T).Name);
            var mapping = workspace.GetItems<EntityContainerMapping>(DataSpace.CSSpace).Single()
                .EntitySetMappings.Single(m => m.EntityTypeMappings.Any(tm => tm.EntityType == entityType));
            var fragment = mapping.EntityTypeMappings.Single().Fragments.Single();
            var table = fragment.StoreEntitySet;
            var tableName = (string)table.MetadataProperties["Table"].Value ?? table.Name;
            string Column(string property) =>
                fragment.PropertyMappings.OfType<ScalarPropertyMapping>().Single(p => p.Property.Name == property).Column.Name;

            var store = ((EntityConnection)context.Connection).StoreConnection;
            var command = store.CreateCommand();
            var parameters = new List<object>();
            var sets = new List<string>();
            foreach (var binding in ((MemberInitExpression)updateFactory.Body).Bindings.Cast<MemberAssignment>())
            {
                var p = command.CreateParameter();
                p.ParameterName = "zzu" + sets.Count;
                p.Value = Expression.Lambda(binding.Expression).Compile().DynamicInvoke() ?? DBNull.Value;
                parameters.Add(p);
                sets.Add("t.[" + Column(binding.Member.Name) + "] = @" + p.ParameterName);
            }
            foreach (var op in objectQuery.Parameters)
            {
                var p = command.CreateParameter();
                p.ParameterName = op.Name;
                p.Value = op.Value ?? DBNull.Value;
                parameters.Add(p);
            }

            var keyJoin = string.Join(" AND ", entityType.KeyMembers.Select(k => "t.[" + Column(k.Name) + "] = x.[" + k.Name + "]"));
            var sql = "UPDATE t SET " + string.Join(", ", sets) + " FROM [" + table.Schema + "].[" + tableName + "] AS t INNER JOIN ("
                      + objectQuery.ToTraceString() + ") AS x ON " + keyJoin;
            return context.ExecuteStoreCommand(sql, parameters.ToArray());
        }
    }
}
