using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using csbehereupd;
using JalnoTro;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Xunit;

namespace CSBeHere.Tests.Schema
{
    public class SchemaScriptsTests
    {
        static readonly ResourceManager Resources = new ResourceManager("csbehereupd.Resource", typeof(DBUpdater).Assembly);

        static string ScriptsDir()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "018_csbehereupd")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, "018_csbehereupd", "src", "csbehereupd", "Scripts");
        }

        // The bootstrap file and every embedded update script, as the updater reads them.
        static IEnumerable<(string name, string sql)> Scripts()
        {
            yield return ("init.sql", File.ReadAllText(Path.Combine(ScriptsDir(), "init.sql")));
            for (int i = 1; i <= DBUpdater.TargetDBVersion; i++)
                if (Resources.GetObject("update" + i) is byte[] bytes)
                    yield return ("update" + i, System.Text.Encoding.Default.GetString(bytes));
        }

        static TSqlFragment Parse(string sql, out IList<ParseError> errors)
        {
            using (var reader = new StringReader(sql))
                return new TSql150Parser(true).Parse(reader, out errors);
        }

        [Fact]
        public void EveryScriptParsesWithoutError()
        {
            var scripts = Scripts().ToList();
            Assert.Contains(scripts, s => s.name == "update" + DBUpdater.TargetDBVersion);
            foreach (var (name, sql) in scripts)
            {
                Parse(sql, out var errors);
                Assert.True(errors.Count == 0, name + ": " + string.Join("; ", errors.Select(e => $"line {e.Line}: {e.Message}")));
            }
        }

        [Fact]
        public void EmbeddedScriptsMatchTheirHashesAndAChangedScriptDoesNot()
        {
            Assert.Equal(Csbehere.commoncs.VersionConstants.REQUIRED_VERSION, DBUpdater.TargetDBVersion);
            var bytes = (byte[])Resources.GetObject("update" + DBUpdater.TargetDBVersion);
            var sha = Resources.GetString("update" + DBUpdater.TargetDBVersion + "_sha");
            Assert.True(HashCompare.CompareHashes(HashCompare.GetFileHash(bytes), sha.ToLowerInvariant()));
            bytes[bytes.Length - 1] ^= 1;
            Assert.False(HashCompare.CompareHashes(HashCompare.GetFileHash(bytes), sha));
        }

        sealed class Routines : TSqlFragmentVisitor
        {
            public readonly Dictionary<string, List<(string name, bool output)>> Found = new Dictionary<string, List<(string, bool)>>(StringComparer.OrdinalIgnoreCase);
            public override void Visit(CreateProcedureStatement node) =>
                Found[node.ProcedureReference.Name.BaseIdentifier.Value] = node.Parameters.Select(p => (p.VariableName.Value.TrimStart('@'), p.Modifier == Microsoft.SqlServer.TransactSql.ScriptDom.ParameterModifier.Output)).ToList();
            public override void Visit(CreateFunctionStatement node) =>
                Found[node.Name.BaseIdentifier.Value] = node.Parameters.Select(p => (p.VariableName.Value.TrimStart('@'), false)).ToList();
        }

        static Routines ScriptRoutines()
        {
            var routines = new Routines();
            foreach (var (_, sql) in Scripts())
                Parse(sql, out _).Accept(routines);
            return routines;
        }

        static bool IsImportParameter(Type t) =>
            t == typeof(ObjectParameter) || t == typeof(string) || t == typeof(byte[]) || Nullable.GetUnderlyingType(t) != null;

        [Fact]
        public void EveryFunctionImportExistsWithItsParameters()
        {
            var found = ScriptRoutines().Found;
            var imports = typeof(CsbehereDbContext).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .Where(m => m.IsVirtual && !m.IsFinal && m.GetBaseDefinition().DeclaringType == typeof(CsbehereDbContext)
                            && (m.ReturnType == typeof(int) || m.ReturnType.IsGenericType && m.ReturnType.GetGenericTypeDefinition() == typeof(IQueryable<>))
                            && m.GetParameters().All(p => IsImportParameter(p.ParameterType)))
                .ToList();
            Assert.True(imports.Count >= 44, "function imports found: " + imports.Count);
            foreach (var m in imports)
            {
                Assert.True(found.ContainsKey(m.Name), "missing in the scripts: " + m.Name);
                var expected = m.GetParameters().Select(p => (p.Name, p.ParameterType == typeof(ObjectParameter))).ToList();
                // authorizepresence also takes the two table-valued lists its raw SQL caller passes.
                var actual = found[m.Name].Where(p => p.name != "wtcs" && p.name != "vacations").ToList();
                Assert.Equal(expected, actual);
            }
        }

        [Theory]
        [InlineData("canaccess_wiegand26", 4)]
        [InlineData("canaccess_viscode", 4)]
        [InlineData("canaccess_fullem", 4)]
        [InlineData("canaccess_fullrfid", 4)]
        [InlineData("canaccess_pad", 3)]
        [InlineData("canaccess_ptb", 3)]
        [InlineData("transformclasses", 1)]
        public void RoutinesCalledThroughRawSqlExist(string name, int parameterCount)
        {
            var found = ScriptRoutines().Found;
            Assert.True(found.ContainsKey(name), name);
            Assert.Equal(parameterCount, found[name].Count);
        }
    }
}
