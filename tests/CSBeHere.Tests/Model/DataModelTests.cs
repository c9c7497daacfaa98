/*
 * Checks the Entity Framework model behind CsbehereDbContext. The areas covered are:
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Linq;
using JalnoTro;
using Xunit;

namespace CSBeHere.Tests.Model
{
    public class DataModelTests
    {
        /// <summary>
        /// IObjectContextAdapter is the EF6 route from a DbContext to its underlying ObjectContext
        /// and metadata workspace.
        /// </summary>
        static ObjectContext Objects(CsbehereDbContext ctx) => ((IObjectContextAdapter)ctx).ObjectContext;
        /// <summary>
        /// The cast throws InvalidCastException if the query is not an ObjectQuery. The function
        /// calls below return such queries.
        /// </summary>
        static string Sql(IQueryable q) => ((ObjectQuery)q).ToTraceString();

        [Fact]
        public void EmbeddedModelLoadsAndItsViewsGenerate()
        {
            using (var ctx = new CsbehereDbContext())
            {
                // Every DbSet must map to an entity set of the model.
                foreach (var set in typeof(CsbehereDbContext).GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>)))
                    Assert.Contains("FROM", ctx.Set(set.PropertyType.GetGenericArguments()[0]).ToString());
                // Every settable scalar of an entity class is mapped, except the UI helpers computed from mapped ones.
                var helpers = new[] { "shift.fromtime", "shift.totime" };
                // Each conceptual entity type is matched to a class named "JalnoTro." plus the
                // entity name, in the assembly that holds person. If no such class exists, GetType
                // returns null and the loop throws.
                foreach (var type in Objects(ctx).MetadataWorkspace.GetItems<EntityType>(DataSpace.CSpace))
                    foreach (var p in typeof(person).Assembly.GetType("JalnoTro." + type.Name).GetProperties().Where(p => p.CanWrite && p.GetIndexParameters().Length == 0))
                    {
                        // Nullable types are unwrapped, so an int? property counts as a scalar
                        // just like an int.
                        var t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                        // Navigation and collection properties fail this type filter and are
                        // skipped. Properties of relocationrule whose names contain "Is" are also
                        // exempt.
                        if ((t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(DateTime) || t == typeof(TimeSpan) || t == typeof(decimal) || t == typeof(byte[]))
                            && !helpers.Contains(type.Name + "." + p.Name) && !(type.Name == "relocationrule" && p.Name.Contains("Is")))
                            Assert.True(type.Properties.Contains(p.Name), type.Name + "." + p.Name + " is not mapped");
                    }
                // The CSSpace item collection holds the conceptual-to-store mapping. GenerateViews
                // compiles its query views and records any inconsistency in errors instead of
                // throwing.
                var mapping = (StorageMappingItemCollection)Objects(ctx).MetadataWorkspace.GetItemCollection(DataSpace.CSSpace);
                var errors = new List<EdmSchemaError>();
                mapping.GenerateViews(errors);
                Assert.Empty(errors);
            }
        }

        [Fact]
        public void MissingTeamFailsOnlyForAnAddedPerson()
        {
            using (var ctx = new CsbehereDbContext())
            {
                // Add puts the person in the Added state with teamid set but no team navigation,
                // which yields exactly one error, on "team".
                var added = ctx.persons.Add(new person { personid = 1, teamid = 1 });
                var error = Assert.Single(ctx.Entry(added).GetValidationResult().ValidationErrors);
                Assert.Equal("team", error.PropertyName);
                Assert.Contains("Tým", error.ErrorMessage);
                // The same shape attached and then marked Modified passes validation, so the team
                // check depends on the entity state.
                var modified = ctx.persons.Attach(new person { personid = 2, teamid = 1 });
                ctx.Entry(modified).State = EntityState.Modified;
                Assert.True(ctx.Entry(modified).GetValidationResult().IsValid);
            }
        }

        [Fact]
        public void SqlConnectionStringWrapsTheEmbeddedModel()
        {
            // The connection string is static and shared by every context, so it is restored in
            // finally for the other tests.
            var saved = CsbehereDbContext.GlobalConnectionString;
            try
            {
                // Reading SqlConnectionString back returns exactly what was set. A context built
                // afterwards still maps its sets to the embedded model's tables.
                CsbehereDbContext.SqlConnectionString = "data source=127.0.0.1;initial catalog=other";
                Assert.Equal("data source=127.0.0.1;initial catalog=other", CsbehereDbContext.SqlConnectionString);
                using (var ctx = new CsbehereDbContext())
                    Assert.Contains("[dbo].[csbehereglobals]", ctx.csbehereglobals.ToString());
            }
            finally { CsbehereDbContext.GlobalConnectionString = saved; }
        }

        [Fact]
        public void QueryOverNavigationsTranslatesToTheTables()
        {
            using (var ctx = new CsbehereDbContext())
            {
                // The filter walks person, team and roles, and the projection walks area. The SQL
                // must therefore join persons and personroles, and use the toareaid column for the
                // area.
                var sql = ctx.authentications.Where(a => a.person.team.name == "A" && a.person.roles.Any(r => r.everybody))
                    .Select(a => new { a.authenticationid, area = a.area.name }).ToString();
                Assert.Contains("[dbo].[authentications]", sql);
                Assert.Contains("[dbo].[persons]", sql);
                Assert.Contains("[dbo].[personroles]", sql);
                Assert.Contains("[toareaid]", sql);
            }
        }

        [Fact]
        public void ComposableFunctionsTranslate()
        {
            using (var ctx = new CsbehereDbContext())
            {
                var d = new DateTime(2024, 3, 1);
                // The wrapper's name differs from the SQL function it calls, which is why the
                // assertion looks for computepersonshifts.
                Assert.Contains("[dbo].[computepersonshifts]", Sql(ctx.computepersonshiftsreal(d, d.AddDays(1))));
                Assert.Contains("[dbo].[totalpresence]", Sql(ctx.totalpresence(d, d).Where(t => t.personid == 1)));
                Assert.Contains("[dbo].[computeauthentications]", Sql(ctx.computeauthentications(d, d).Select(a => a.person.nick)));
                Assert.Contains("[dbo].[vacationlengthtab]", Sql(ctx.vacationlengthtab(1, d, d, 0, 8)));
            }
        }

        [Fact]
        public void ProcedureImportsMatchTheContextWrappers()
        {
            using (var ctx = new CsbehereDbContext())
            {
                // Non-composable function imports are the stored procedures. Their count is pinned
                // at 33, so adding or removing one requires updating this number.
                var container = Objects(ctx).MetadataWorkspace.GetEntityContainer("CsbehereDbContext", DataSpace.CSpace);
                var procs = container.FunctionImports.Where(f => !f.IsComposableAttribute).ToList();
                Assert.Equal(33, procs.Count);
                foreach (var f in procs)
                {
                    // Single throws unless exactly one virtual method with the import's name is
                    // declared on the context itself, so wrappers must not be overloaded.
                    var wrapper = typeof(CsbehereDbContext).GetMethods().Single(m => m.Name == f.Name && m.IsVirtual && m.DeclaringType == typeof(CsbehereDbContext));
                    // ObjectParameter arguments must line up with InOut parameters and all other
                    // arguments with In, in the same order and under the same names.
                    Assert.Equal(wrapper.GetParameters().Select(p => p.Name + (p.ParameterType == typeof(ObjectParameter) ? ":InOut" : ":In")),
                        f.Parameters.Select(p => p.Name + ":" + p.Mode));
                }
                // The procedure is addressed by its container-qualified name, with delcnt as an
                // output parameter. Only the trace string is built; the command is never executed.
                var cmd = new EntityCommand("CsbehereDbContext.deletejobhistory", (EntityConnection)Objects(ctx).Connection) { CommandType = CommandType.StoredProcedure };
                cmd.Parameters.AddWithValue("daycount", 30);
                cmd.Parameters.Add(new EntityParameter("delcnt", DbType.Int32) { Direction = ParameterDirection.Output });
                Assert.Contains("deletejobhistory", cmd.ToTraceString());
            }
        }
    }
}
