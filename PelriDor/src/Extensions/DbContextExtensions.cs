using JalnoTro;
using System;

namespace PelriDor.Extensions
{
    /// <summary>
    /// The after-school club's form of setpresence: a presence of <paramref name="personid"/>
    /// starting at <paramref name="when"/> in <paramref name="activityid"/> (none = leaving).
    /// </summary>
    public static class DbContextExtensions
    {
        public static int setpresence(this CsbehereDbContext dbc, int? UserID, int personid, DateTime when, short state, string reason, int? activityid = null)
        {
            return dbc.setpresence(UserID, personid, null, null, activityid, when, null, state, reason);
        }
    }
}
