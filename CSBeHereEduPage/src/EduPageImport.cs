/*
 * Maps downloaded EduPage base data onto import persons and gathers warnings for cards that cannot
 * be decoded. Students receive an "S" prefix, their class name as group, and the student team.
 * Teachers receive a "T" prefix and the teacher team. The mapping is lazy, so warnings appear only
 * as the result is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using static ImportExportLib.Import;

namespace CSBeHereEduPage
{
    public static class EduPageImport
    {
        public static  (IEnumerable<IPerson>, IEnumerable <string> varovani) GetPersons(EduPageCtx edupagectx, basedata basedata)
        {            
            // Filled by side effect inside the lazy Select calls, so it stays empty until the
            // persons are enumerated and gains duplicate entries if they are enumerated twice.
            List<string> varovani = new List<string>();
            // ToDictionary throws on a repeated class id; a student whose classid is missing here
            // throws KeyNotFoundException at the Group lookup below.
            var tridydict = basedata.classes.ToDictionary(c => c.id, c => c.name);            
            var students = basedata.students.Select(s =>
                  {
                      byte[] key;
                      try
                      {
                          // Any exception while decoding is caught, and the person is still
                          // imported but without a key.
                          key = GetKeyBytes_EmptyAware(s.ekarty_t1, edupagectx.ChipImportFormat);
                      }
                      catch
                      {
                          key = null;
                          varovani.Add($"Student {s.id} {s.firstname} {s.lastname} má přiřazenou nedekóvatelnou kartu {s.ekarty_t1}, importován bez karty");
                      }
                      // The "S" prefix matches the prefix WriteBeeps strips to fill studentid.
                      return new SimplePerson()
                      {
                          ID = "S" + s.id,
                          FirstName = s.firstname,
                          LastName = s.lastname,
                          Group = tridydict[s.classid],                          
                          Keys = key == null ? new keyinfo[] { } : new keyinfo[] { new keyinfo(GetKeyTechId(edupagectx.ChipImportFormat), key, s.ekarty_t1) },
                          TeamId = edupagectx.StudentsTeam.teamid
                  };
              });

            var teachers = basedata.teachers.Select(t =>
            {
                byte[] key;
                try
                {
                    key = GetKeyBytes_EmptyAware(t.ekarty_t1, edupagectx.ChipImportFormat);
                }
                catch
                {
                    key = null;
                    varovani.Add($"Učitel {t.id} {t.firstname} {t.lastname} má přiřazenou nedekóvatelnou kartu {t.ekarty_t1}, importován bez karty");
                }
                // Teachers get no Group because teacher records carry no class.
                return new SimplePerson()
                {
                    ID = "T" + t.id,
                    FirstName = t.firstname,
                    LastName = t.lastname,                    
                    Keys = key == null ? new keyinfo[] { } : new keyinfo[] { new keyinfo(GetKeyTechId(edupagectx.ChipImportFormat), key, t.ekarty_t1) },
                    TeamId = edupagectx.TeachersTeam.teamid
                };
            });
            // Students come first in the combined sequence, followed by teachers.
            return (students.Concat(teachers), varovani);
        }
    }
}
