/*
 * Checks small rules of the data model: weekday enum values convert to DayOfWeek with Sunday
 * placed correctly, a fixed set of auth types count as software, a key comparer expression matches
 * on the key number alone, and an entity raises PropertyChanged only when a value really changes.
 */
using System;
using System.Linq;
using JalnoTro;
using JalnoTro.ExtendedEntity;
using Xunit;

namespace CSBeHere.Tests.Data
{
    public class JalnoTroRulesTests
    {
        [Theory]
        [InlineData(EnumDay.Mon, DayOfWeek.Monday)]
        [InlineData(EnumDay.Sat, DayOfWeek.Saturday)]
        [InlineData(EnumDay.Sun, DayOfWeek.Sunday)]
        public void EnumDayMapsToDayOfWeekWrappingSunday(EnumDay day, DayOfWeek expected)
        {
            Assert.Equal(expected, day.ToDayOfWeek());
        }

        [Fact]
        public void OnlySoftwareAuthTypesCountAsSoftware()
        {
            // Enum.GetValues lists values in ascending numeric order, so the expected array
            // depends on that numbering; Distinct drops a value reached through two member names.
            var sw = Enum.GetValues(typeof(AuthType)).Cast<AuthType>().Where(a => a.IsSW()).Distinct().ToArray();
            Assert.Equal(new[] { AuthType.SW_Unknown, AuthType.SW_Desktop, AuthType.SW_Mobile, AuthType.SW_WWW }, sw);
        }

        [Fact]
        public void KeyComparerMatchesOnlyTheSameKey()
        {
            var set = new personsettingsset { pssetnr = 7 };
            // The expression is compiled to a delegate. The first check differs only in pssetname
            // and still matches, so only pssetnr decides.
            var cmp = set.GetKeyComparer().Compile();
            Assert.True(cmp(new personsettingsset { pssetnr = 7, pssetname = "other" }));
            Assert.False(cmp(new personsettingsset { pssetnr = 8 }));
        }

        [Fact]
        public void SettingAnEqualValueRaisesNoChange()
        {
            var mail = new personmail { mail = "a@b.cz" };
            int raised = 0;
            mail.PropertyChanged += (s, e) => raised++;
            // Assigning the same string raises nothing; only the next assignment, a different
            // address, counts toward the single event.
            mail.mail = "a@b.cz";
            mail.mail = "c@d.cz";
            Assert.Equal(1, raised);
        }
    }
}
