/*
 * Holds the user fields that LoginValidatedUser serializes to JSON inside the forms ticket. The
 * parameterless constructor lets a JSON deserializer build it. The other constructor copies a
 * membership user and keeps only each module's name.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelriDor.Extensions.CsAuthentication
{
    public class CookieModel
    {
        public int UserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public List<string> Modules { get; set; }
        public int[] Roles { get; set; }

        public CookieModel()
        {

        }

        public CookieModel(CsMembershipUser user)
        {
            UserId = user.UserId;
            FirstName = user.FirstName;
            LastName = user.LastName;
            Modules = user.Modules.Select( r => r.modulename ).ToList();
            Roles = user.Roles;
        }

    }
}
