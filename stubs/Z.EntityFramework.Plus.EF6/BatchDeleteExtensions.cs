// Stand-in for Z.EntityFramework.Plus (not served by the package feed): batch Delete as one DELETE statement through EF, without loading entities.
using System;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Reflection;

namespace Z.EntityFramework.Plus
{
    public static class BatchDeleteExtensions
    {
        /// <summary>
        /// Deletes the rows the query selects, straight in the database; returns the row count.
        /// </summary>
        public static int Delete<T>(this IQueryable<T> query) where T : class
        {
            var objectQuery = ToObjectQuery(query);
            var context = objectQuery.Context;
            var workspace = context.MetadataWorkspace;

            var entityType = workspace.GetItems<EntityType>(DataSpace.CSpace).Single(t => t.Name == typeof(T).Name);
            var mapping = workspace.GetItems<EntityContainerMapping>(DataSpace.CSSpace).Single()
                .EntitySetMappings.Single(m => m.EntityTypeMappings.Any(tm => tm.EntityType == entityType));
            var fragment = mapping.EntityTypeMappings.Single().Fragments.Single();
            var table = fragment.StoreEntitySet;
            var tableName = (string)table.MetadataProperties["Table"].Value ?? table.Name;

            var keyJoin = string.Join(" AND ", entityType.KeyMembers.Select(k =>
            {
                var column = fragment.PropertyMappings.OfType<ScalarPropertyMapping>().Single(p => p.Property.Name == k.Name).Column.Name;
                return "t.[" + column + "] = x.[" + k.Name + "]";
            }));
            var sql = "DELETE t FROM [" + table.Schema + "].[" + tableName + "] AS t INNER JOIN ("
                      + objectQuery.ToTraceString() + ") AS x ON " + keyJoin;

            var store = ((EntityConnection)context.Connection).StoreConnection;
            var command = store.CreateCommand();
            var parameters = objectQuery.Parameters.Select(op =>
            {
                var p = command.CreateParameter();
                p.ParameterName = op.Name;
                p.Value = op.Value ?? DBNull.Value;
                return (object)p;
            }).ToArray();
            return context.ExecuteStoreCommand(sql, parameters);
        }

        internal static ObjectQuery<T> ToObjectQuery<T>(IQueryable<T> query)
        {
            var oq = query as ObjectQuery<T>;
            if (oq != null)
                return oq;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            var internalQuery = query.GetType().GetProperty("InternalQuery", flags).GetValue(query);
            return (ObjectQuery<T>)internalQuery.GetType().GetProperty("ObjectQuery", flags).GetValue(internalQuery);
        }
    }
}
