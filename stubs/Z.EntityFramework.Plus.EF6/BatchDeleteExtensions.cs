// Stand-in for Z.EntityFramework.Plus (not served by the package feed): batch Delete as one DELETE statement through EF, without loading entities.
using System;
using System.Collections.Generic;
using System.Data.Common;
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
            var table = StoreTable.Of(objectQuery);
            var sql = "DELETE t FROM " + table.Name + " AS t INNER JOIN (" + objectQuery.ToTraceString() + ") AS x ON " + table.KeyJoin;
            var command = table.StoreCommand();
            return objectQuery.Context.ExecuteStoreCommand(sql, StoreParameters(command, objectQuery).ToArray());
        }

        /// <summary>
        /// The query's own parameters as parameters of a store command.
        /// </summary>
        internal static IEnumerable<object> StoreParameters(DbCommand command, ObjectQuery objectQuery) =>
            objectQuery.Parameters.Select(op =>
            {
                var p = command.CreateParameter();
                p.ParameterName = op.Name;
                p.Value = op.Value ?? DBNull.Value;
                return (object)p;
            }).ToList();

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

    /// <summary>
    /// The store table of a query's entity type, read from the EF mapping: its name, its column of each
    /// member and the join of the table (t) to the query's rows (x) on the key.
    /// </summary>
    internal class StoreTable
    {
        private readonly ObjectContext context;
        private readonly MappingFragment fragment;
        public string Name { get; private set; }
        public string KeyJoin { get; private set; }

        private StoreTable(ObjectContext context, EntityType entityType, MappingFragment fragment)
        {
            this.context = context;
            this.fragment = fragment;
            var table = fragment.StoreEntitySet;
            Name = "[" + table.Schema + "].[" + ((string)table.MetadataProperties["Table"].Value ?? table.Name) + "]";
            KeyJoin = string.Join(" AND ", entityType.KeyMembers.Select(k => "t.[" + Column(k.Name) + "] = x.[" + k.Name + "]"));
        }

        public static StoreTable Of<T>(ObjectQuery<T> objectQuery)
        {
            var workspace = objectQuery.Context.MetadataWorkspace;
            var entityType = workspace.GetItems<EntityType>(DataSpace.CSpace).Single(t => t.Name == typeof(T).Name);
            var mapping = workspace.GetItems<EntityContainerMapping>(DataSpace.CSSpace).Single()
                .EntitySetMappings.Single(m => m.EntityTypeMappings.Any(tm => tm.EntityType == entityType));
            return new StoreTable(objectQuery.Context, entityType, mapping.EntityTypeMappings.Single().Fragments.Single());
        }

        public string Column(string property) =>
            fragment.PropertyMappings.OfType<ScalarPropertyMapping>().Single(p => p.Property.Name == property).Column.Name;

        public DbCommand StoreCommand() => ((EntityConnection)context.Connection).StoreConnection.CreateCommand();
    }
}
