/*
 * Composable IQueryable filters over person states; each one returns the query unchanged when its
 * flag turns it off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalnoTro;

namespace MilaLio.Utils
{
    public static class PersonstateUtils
    {
        public static IQueryable<personstate> FilterEmployed(this IQueryable<personstate> personstates, bool filter)
        {
            // A duty counts when it started by today and has no end date or ends today or later.
            if (filter)
                return personstates.Where(x => x.person.personduties.Any(pd => pd.fromdate <= DateTime.Today && (pd.todate == null || pd.todate >= DateTime.Today)));
            else return personstates;
        }

        public static IQueryable<personstate> FilterPresent(this IQueryable<personstate> personstates, bool filter)
        {
            if (filter)
                return personstates.Where(p => p.area != null);
            else return personstates;
        }
        /// <summary>
        /// all takes precedence over teamids. An empty list filters on personid &lt; 0 instead of
        /// returning everything, and a null list throws.
        /// </summary>
        public static IQueryable<personstate> FilterTeam(this IQueryable<personstate> personstates, List<int> teamids, bool all)
        {
            if (all)
                return personstates;
            if (teamids.Any())
                return personstates.Where(p => teamids.Contains(p.teamid));
            return personstates.Where(p => p.personid < 0);
        }
    }
}
