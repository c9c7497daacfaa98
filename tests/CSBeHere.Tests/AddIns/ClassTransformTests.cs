using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using JalnoTro;
using Skola.ClassTransform;
using Xunit;

namespace CSBeHere.Tests.AddIns
{
    public class ClassTransformTests
    {
        static object Call(object o, string method, params object[] args) =>
            o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);

        // Each class moves up a grade; the last grade leaves (its pupils go to the chosen team);
        // a name without a number stays, and only moves and removals reach the database.
        [Fact]
        public void ClassesMoveUpAGradeAndTheLastGradeLeaves()
        {
            var vm = (ClassTransformVM)FormatterServices.GetUninitializedObject(typeof(ClassTransformVM));
            // No database here: the constructor's first query fails after the field initializers ran.
            Assert.ThrowsAny<Exception>(() => typeof(ClassTransformVM).GetConstructor(Type.EmptyTypes).Invoke(vm, null));
            vm.AllClasses = new[] { new persongroup { persongroupid = 1, name = "7.A" }, new persongroup { persongroupid = 2, name = "9.B" }, new persongroup { persongroupid = 3, name = "Družina" } };
            Call(vm, "TryResolveTransforms");

            Assert.Equal(new[] { "Move 8.A", "Remove ", "NoTransform Družina" }, vm.Classes.Select(c => c.TransformType + " " + c.Class));
            var defs = ((IEnumerable<CsbehereDbContext.transformclassdef>)Call(vm, "GetTransformDefs", (int?)5)).ToList();
            Assert.Equal<(int, string, int?)>(new[] { (1, "8.A", (int?)null), (2, null, 5) }, defs.Select(d => (d.persongroupid, d.newpersongroup, d.newteamid)));
        }
    }
}
