using System;
using System.Collections.Generic;
using System.Web;
using PelriDor.Extensions.CsAuthentication;
using Xunit;

namespace CSBeHere.Tests.Web
{
    public class SessionExtensionTests
    {
        class Session : HttpSessionStateBase
        {
            readonly Dictionary<string, object> values = new Dictionary<string, object>();
            public override object this[string name]
            {
                get { return values.TryGetValue(name, out var v) ? v : null; }
                set { values[name] = value; }
            }
        }

        [Fact]
        public void FilterFlagsKeepTheLastGivenValue()
        {
            var s = new Session();
            Assert.Equal(string.Empty, s.TryGetChecked("DOE"));
            Assert.True(s.TryGetBool("DOE", true));
            Assert.Equal("checked", s.TryGetChecked("DOE"));
            Assert.False(s.TryGetBool("DOE", false));
            Assert.False(s.TryGetBool("DOE", null));
        }

        [Fact]
        public void TeamsAndDateArePersistedUntilReplaced()
        {
            var s = new Session();
            Assert.Empty(s.TryGetIntArray("DOT", null, Array.Empty<int>()));
            s.TryGetIntArray("DOT", new[] { 3, 5 });
            Assert.Equal(new[] { 3, 5 }, s.TryGetIntArray("DOT", null));

            var today = new DateTime(2024, 3, 5);
            Assert.Equal(today, s.TryGetDate("DOD", null, today));
            Assert.Equal(today, s.TryGetDate("DOD", null, new DateTime(2000, 1, 1)));
            Assert.Equal(new DateTime(2024, 2, 1), s.TryGetMonth("month", new DateTime(2024, 2, 1), today));
        }

        [Fact]
        public void NewReadySchoolReportsOnlyNewSignals()
        {
            var s = new Session();
            Assert.True(s.NewReadySchool(new List<JalnoTro.signal> { new JalnoTro.signal { personid = 1 } }));
            Assert.False(s.NewReadySchool(new List<JalnoTro.signal> { new JalnoTro.signal { personid = 1 } }));
            Assert.True(s.NewReadySchool(new List<JalnoTro.signal> { new JalnoTro.signal { personid = 1 }, new JalnoTro.signal { personid = 2 } }));
        }
    }
}
