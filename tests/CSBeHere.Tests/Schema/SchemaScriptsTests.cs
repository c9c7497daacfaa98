/*
 * Checks the updater's SQL scripts against themselves and against the store model (SSDL) embedded
 * in the data model assembly. Scripts yields init.sql from the source tree, followed by each
 * update1 to update{TargetDBVersion} found as bytes in the updater's resources. Parse runs each
 * script through the ScriptDom T-SQL parser. The Objects visitor collects the columns, primary
 * keys and parameters that the CREATE statements declare across all scripts. The SSDL tests then
 * require every entity set and function to appear in that collected schema with matching names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Xml.Linq;
using csbehereupd;
using JalnoTro;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Xunit;

namespace CSBeHere.Tests.Schema
{
    public class SchemaScriptsTests
    {
        /// <summary>
        /// The scripts are stored in these resources as byte arrays named update{n}, and their
        /// hashes as strings named update{n}_sha.
        /// </summary>
        static readonly ResourceManager Resources = new ResourceManager("csbehereupd.Resource", typeof(DBUpdater).Assembly);

        /// <summary>
        /// Walks up from the test output folder until it finds one containing a csbehereupd folder.
        /// If none exists, dir becomes null and the loop throws.
        /// </summary>
        static string ScriptsDir()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "csbehereupd")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, "csbehereupd", "src", "csbehereupd", "Scripts");
        }

        // The bootstrap file and every embedded update script, as the updater reads them.
        static IEnumerable<(string name, string sql)> Scripts()
        {
            // init.sql is read from disk, while the numbered updates come from the embedded
            // resources.
            yield return ("init.sql", File.ReadAllText(Path.Combine(ScriptsDir(), "init.sql")));
            // A missing update number fails the is byte[] test and is skipped silently.
            // EveryScriptParsesWithoutError therefore checks separately that the last one is
            // present.
            for (int i = 1; i <= DBUpdater.TargetDBVersion; i++)
                if (Resources.GetObject("update" + i) is byte[] bytes)
                    yield return ("update" + i, System.Text.Encoding.Default.GetString(bytes));
        }

        static TSqlFragment Parse(string sql, out IList<ParseError> errors)
        {
            // TSql150Parser applies the 150-level T-SQL grammar. The true argument turns on quoted
            // identifiers, so double-quoted names parse as identifiers.
            using (var reader = new StringReader(sql))
                return new TSql150Parser(true).Parse(reader, out errors);
        }

        [Fact]
        public void EveryScriptParsesWithoutError()
        {
            var scripts = Scripts().ToList();
            // Because Scripts skips missing resources, this assertion makes sure the highest
            // update was actually found.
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
            // The target version is pinned, so raising it also requires updating this test.
            Assert.Equal(122, DBUpdater.TargetDBVersion);
            var bytes = (byte[])Resources.GetObject("update" + DBUpdater.TargetDBVersion);
            var sha = Resources.GetString("update" + DBUpdater.TargetDBVersion + "_sha");
            Assert.True(HashCompare.CompareHashes(HashCompare.GetFileHash(bytes), sha.ToLowerInvariant()));
            bytes[bytes.Length - 1] ^= 1;
            Assert.False(HashCompare.CompareHashes(HashCompare.GetFileHash(bytes), sha));
        }

        // Tables, views and routines of the scripts: their columns (or parameters) and keys.
        sealed class Objects : TSqlFragmentVisitor
        {
            /// <summary>
            /// Keys are bare object names without a schema. Each CREATE of the same name overwrites
            /// the earlier entry, so the last script wins.
            /// </summary>
            public readonly Dictionary<string, string[]> Columns = new Dictionary<string, string[]>();
            public readonly Dictionary<string, string[]> Keys = new Dictionary<string, string[]>();
            public readonly Dictionary<string, string[]> Parameters = new Dictionary<string, string[]>();

            /// <summary>
            /// For a select element, the name is its alias if it has one, otherwise the last part
            /// of a column reference. An unaliased expression that is not a column reference makes
            /// the cast throw. Star elements give "*".
            /// </summary>
            static string Name(SelectElement e) => e is SelectScalarExpression s
                ? s.ColumnName?.Value ?? ((ColumnReferenceExpression)s.Expression).MultiPartIdentifier.Identifiers.Last().Value : "*";
            /// <summary>
            /// Only a plain SELECT yields names. A UNION or a parenthesized query expression gives
            /// an empty array.
            /// </summary>
            static string[] Names(QueryExpression q) => q is QuerySpecification s ? s.SelectElements.Select(Name).ToArray() : new string[0];

            /// <summary>
            /// Only PRIMARY KEY constraints declared as table constraints are collected, in their
            /// declared order. A table without one still gets an empty Keys entry.
            /// </summary>
            public override void Visit(CreateTableStatement node)
            {
                var name = node.SchemaObjectName.BaseIdentifier.Value;
                Columns[name] = node.Definition.ColumnDefinitions.Select(c => c.ColumnIdentifier.Value).ToArray();
                Keys[name] = node.Definition.TableConstraints.OfType<UniqueConstraintDefinition>().Where(u => u.IsPrimaryKey)
                    .SelectMany(u => u.Columns.Select(c => c.Column.MultiPartIdentifier.Identifiers.Last().Value)).ToArray();
            }
            public override void Visit(CreateViewStatement node) =>
                Columns[node.SchemaObjectName.BaseIdentifier.Value] = Names(node.SelectStatement.QueryExpression);
            public override void Visit(CreateProcedureStatement node) =>
                Parameters[node.ProcedureReference.Name.BaseIdentifier.Value] = node.Parameters
                    .Select(p => p.VariableName.Value + (p.Modifier == Microsoft.SqlServer.TransactSql.ScriptDom.ParameterModifier.Output ? " out" : "")).ToArray();
            /// <summary>
            /// Function parameters never get " out". Result columns come from the SELECT of an
            /// inline table-valued function or from the table variable of a multi-statement one. A
            /// scalar function gets none.
            /// </summary>
            public override void Visit(CreateFunctionStatement node)
            {
                Parameters[node.Name.BaseIdentifier.Value] = node.Parameters.Select(p => p.VariableName.Value).ToArray();
                Columns[node.Name.BaseIdentifier.Value] = node.ReturnType is SelectFunctionReturnType s ? Names(s.SelectStatement.QueryExpression)
                    : node.ReturnType is TableValuedFunctionReturnType t ? t.DeclareTableVariableBody.Definition.ColumnDefinitions.Select(c => c.ColumnIdentifier.Value).ToArray()
                    : new string[0];
            }
        }

        /// <summary>
        /// All scripts are parsed in order into one visitor, so each object reflects its latest
        /// definition. Parse errors are ignored here because EveryScriptParsesWithoutError reports
        /// them.
        /// </summary>
        static Objects ScriptObjects()
        {
            var objects = new Objects();
            foreach (var (_, sql) in Scripts())
                Parse(sql, out _).Accept(objects);
            return objects;
        }

        /// <summary>
        /// The manifest resource name must match the embedded SSDL exactly, or the stream is null
        /// and Load throws.
        /// </summary>
        static XElement Ssdl()
        {
            using (var s = typeof(CsbehereDbContext).Assembly.GetManifestResourceStream("CsbehereDataModel.ssdl"))
                return XElement.Load(s);
        }

        /// <summary>
        /// An element without the attribute contributes a null entry.
        /// </summary>
        static string[] Attr(IEnumerable<XElement> elements, string attribute) => elements.Select(e => (string)e.Attribute(attribute)).ToArray();

        [Fact]
        public void EveryEntitySetOfTheSsdlIsATableOrViewWithItsColumnsAndKey()
        {
            var ssdl = Ssdl();
            // The namespace is taken from the root, so the lookups work regardless of the SSDL
            // schema version.
            var ns = ssdl.Name.Namespace;
            var objects = ScriptObjects();
            foreach (var set in ssdl.Descendants(ns + "EntitySet"))
            {
                var table = (string)set.Attribute("Table");
                // The EntityType attribute is namespace-qualified, so only the part after the last
                // dot is matched against the type's Name.
                var type = ssdl.Elements(ns + "EntityType").Single(t => (string)t.Attribute("Name") == ((string)set.Attribute("EntityType")).Split('.').Last());
                Assert.True(objects.Columns.ContainsKey(table), "missing table or view " + table);
                // Columns are compared as sorted name lists, so their order does not matter, but
                // an extra or missing column fails.
                Assert.Equal(Attr(type.Elements(ns + "Property"), "Name").OrderBy(n => n), objects.Columns[table].OrderBy(n => n));
                // Keys are compared in declared order, and only for tables. Views have no Keys
                // entry.
                if (objects.Keys.ContainsKey(table))
                    Assert.Equal(Attr(type.Element(ns + "Key").Elements(ns + "PropertyRef"), "Name"), objects.Keys[table]);
            }
        }

        [Fact]
        public void EveryFunctionOfTheSsdlExistsWithItsParametersAndResultColumns()
        {
            var ssdl = Ssdl();
            var ns = ssdl.Name.Namespace;
            var objects = ScriptObjects();
            foreach (var f in ssdl.Elements(ns + "Function"))
            {
                var name = (string)f.Attribute("Name");
                Assert.True(objects.Parameters.ContainsKey(name), "missing routine " + name);
                // Any mode other than In, such as Out or InOut, becomes " out", matching the
                // visitor's format.
                var expected = f.Elements(ns + "Parameter").Select(p => "@" + (string)p.Attribute("Name") + ((string)p.Attribute("Mode") == "In" ? "" : " out"));
                // authorizepresence also takes the two table-valued lists its raw SQL caller passes.
                Assert.Equal(expected, objects.Parameters[name].Where(p => p != "@wtcs" && p != "@vacations"));
                // SSDL result properties must be a subset of the collected columns, so extra SQL
                // columns are allowed. A function with no collected columns reports every property
                // as missing.
                var missing = Attr(f.Descendants(ns + "Property"), "Name").Except(objects.Columns.TryGetValue(name, out var c) ? c : new string[0]);
                Assert.True(!missing.Any(), name + " lacks result columns " + string.Join(", ", missing));
            }
        }

        /// <summary>
        /// These routines are absent from the SSDL, so only their existence and parameter counts
        /// are checked.
        /// </summary>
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
            var parameters = ScriptObjects().Parameters;
            Assert.True(parameters.ContainsKey(name), name);
            Assert.Equal(parameterCount, parameters[name].Length);
        }
    }
}
