/*
 * Tests session helpers that keep filter values between requests: each helper stores a value when
 * one is given and returns the stored value when none is. Steps works through WebDomain.Create
 * like the other web tests and keeps a dictionary-backed session, held as object and cast at each
 * call for the reason noted above it.
 */
extern alias web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using web::PelriDor.Extensions.CsAuthentication;
using Xunit;

namespace CSBeHere.Tests.Web
{
    public class SessionExtensionTests
    {
        internal class Steps : MarshalByRefObject
        {
            /// <summary>
            /// A minimal session in which a missing key reads as null and setting a key overwrites
            /// its value.
            /// </summary>
            class Session : HttpSessionStateBase
            {
                readonly Dictionary<string, object> values = new Dictionary<string, object>();
                public override object this[string name]
                {
                    get { return values.TryGetValue(name, out var v) ? v : null; }
                    set { values[name] = value; }
                }
            }

            // Members of Steps name no System.Web type, so that its proxy in the test domain does not load System.Web there.
            readonly object session = new Session();

            public string Checked(string key) => ((HttpSessionStateBase)session).TryGetChecked(key);
            public bool Bool(string key, bool? value) => ((HttpSessionStateBase)session).TryGetBool(key, value);
            public int[] Ints(string key, int[] value, int[] defaultValue) => ((HttpSessionStateBase)session).TryGetIntArray(key, value, defaultValue);
            public DateTime Date(string key, DateTime? value, DateTime defaultValue) => ((HttpSessionStateBase)session).TryGetDate(key, value, defaultValue);
            public DateTime? Month(string key, DateTime? value, DateTime defaultValue) => ((HttpSessionStateBase)session).TryGetMonth(key, value, defaultValue);
            public bool NewReady(params int[] personIds) => ((HttpSessionStateBase)session).NewReadySchool(personIds.Select(id => new JalnoTro.signal { personid = id }).ToList());
        }

        [Fact]
        public void FilterFlagsKeepTheLastGivenValue()
        {
            var s = WebDomain.Create<Steps>();
            // A flag that was never set reads as an empty string; after true it reads "checked".
            Assert.Equal(string.Empty, s.Checked("DOE"));
            Assert.True(s.Bool("DOE", true));
            Assert.Equal("checked", s.Checked("DOE"));
            Assert.False(s.Bool("DOE", false));
            // Null keeps the last stored value, which here is false.
            Assert.False(s.Bool("DOE", null));
        }

        [Fact]
        public void TeamsAndDateArePersistedUntilReplaced()
        {
            var s = WebDomain.Create<Steps>();
            // With nothing stored and null given, the default, an empty array, is returned.
            Assert.Empty(s.Ints("DOT", null, new int[0]));
            s.Ints("DOT", new[] { 3, 5 }, null);
            Assert.Equal(new[] { 3, 5 }, s.Ints("DOT", null, null));

            var today = new DateTime(2024, 3, 5);
            // The first call stores the default, today; a second call with another default still
            // returns today, so a stored value wins over the default.
            Assert.Equal(today, s.Date("DOD", null, today));
            Assert.Equal(today, s.Date("DOD", null, new DateTime(2000, 1, 1)));
            // A given month is returned as it is.
            Assert.Equal(new DateTime(2024, 2, 1), s.Month("month", new DateTime(2024, 2, 1), today));
        }

        [Fact]
        public void NewReadySchoolReportsOnlyNewSignals()
        {
            var s = WebDomain.Create<Steps>();
            // Person 1's signal is new the first time and not the second time; adding person 2
            // makes the call report something new again.
            Assert.True(s.NewReady(1));
            Assert.False(s.NewReady(1));
            Assert.True(s.NewReady(1, 2));
        }
    }
}
