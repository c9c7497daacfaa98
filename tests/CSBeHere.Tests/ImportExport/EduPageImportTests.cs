/*
 * Maps EduPage base data to people, using settings attached to an in-memory context: the chip
 * format and the teams for students and teachers. It checks ID prefixes, class names resolved from
 * class ids, team assignment, and that a readable card gives a key, an unreadable one a warning,
 * and a missing one neither.
 */
using System.Linq;
using CSBeHereEduPage;
using ImportExportLib;
using JalnoTro;
using Xunit;

namespace CSBeHere.Tests.ImportExport
{
    public class EduPageImportTests
    {
        [Fact]
        public void BaseDataMapsToPrefixedPeopleWithClassesAndChips()
        {
            using (var db = new CsbehereDbContext())
            {
                // The settings are attached so GetPersons finds them in the context without a
                // query.
                db.globalints.Attach(new globalint { globalintid = "EduPageAddin.ChipImportFormat", intvalue = (int)ChipImportFormat.MIVEZO });
                db.globalteams.Attach(new globalteam { globalteamid = "EduPageAddin.StudentsTeam", teamid = 1, team = new team { teamid = 1 } });
                db.globalteams.Attach(new globalteam { globalteamid = "EduPageAddin.TeachersTeam", teamid = 2, team = new team { teamid = 2 } });
                var bd = new basedata
                {
                    classes = new[] { new basedata.@class { id = "c1", name = "1.A" } },
                    students = new[] { new basedata.student { id = "7", firstname = "Jan", lastname = "Novák", classid = "c1", ekarty_t1 = "258" } },
                    teachers = new[] { new basedata.teacher { id = "7", firstname = "Eva", lastname = "Malá", ekarty_t1 = "x1" }, new basedata.teacher { id = "8", firstname = "Ivo", lastname = "Bez" } }
                };

                var (people, warnings) = EduPageImport.GetPersons(new EduPageCtx(db), bd);
                var list = people.ToList();

                // "S" and "T" prefixes keep student 7 and teacher 7 apart; class id "c1" resolves
                // to "1.A"; teachers have no group.
                Assert.Equal(new[] { ("S7", "1.A", 1), ("T7", null, 2), ("T8", null, 2) }, list.Select(p => (p.ID, p.Group, p.TeamId)));
                Assert.Equal(new byte[] { 0, 0, 1, 2 }, list[0].Keys.Single().bytes);
                Assert.Empty(list[1].Keys);
                Assert.Empty(list[2].Keys); // no card: no key and no warning
                // The one warning names the unreadable card value.
                Assert.Contains("x1", Assert.Single(warnings));
            }
        }
    }
}
