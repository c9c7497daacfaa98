/*
 * Read-only profile summary filled once in the constructor: the user's role names, team name and
 * the names of current duties joined with ", ".
 */
using System;
using JalnoTro;
using System.Linq;

namespace PelriDor.Models.UserVMs
{
    public class UserProfileVM
    {
        public string[] Roles { get; }
        public string Team { get; }
        public string Jobs { get; }

        public UserProfileVM(int userID)
        {
            using (CsbehereDbContext csbehereEFDB = new CsbehereDbContext())
            {
                Roles = csbehereEFDB.person_allroles
                    .Where(r => r.personid == userID)
                    .Select(r => r.role.name)
                    .ToArray();
                // Null when no person has this ID or the person has no team.
                Team = csbehereEFDB.persons
                    .Where(p => p.personid == userID)
                    .SingleOrDefault()?
                    .team?.name;
                // A duty is current when it started before now and has no end date or ends after
                // now; with none, Jobs is an empty string.
                Jobs = string.Join(", ", csbehereEFDB.personduties
                    .Where(p => p.fromdate < DateTime.Now && (p.todate == null || p.todate > DateTime.Now) && p.personid == userID)
                    .Select(p => p.name));
            }
        }
    }
}
