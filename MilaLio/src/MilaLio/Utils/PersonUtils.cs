/*
 * Collects the ids of persons whose notifications reach the given person. It takes each
 * visiblepersons related id when notifications_fromvisible is set, and the ids from the
 * NotificationPersons setting when notifications_fromselected is set. The HashSet merges
 * duplicates from the two sources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalnoTro;
using CSBeHereEFPlus;

namespace MilaLio.Utils
{
    public static class PersonUtils
    {
        public static HashSet<int> GetNotificationPersonsFor(this CsbehereDbContext ctx, person person)
        {
            HashSet<int> set = new HashSet<int>();
            if (person.notifications_fromvisible)
            {
                foreach (var pversible in person.visiblepersons)
                {
                    set.Add(pversible.relatedpersonid);
                }
            }

            if (person.notifications_fromselected)
            {
                foreach (var pid in CSBeHereFutures.PersonSettingsPersonIdList(ctx, person.personid, "NotificationPersons").Immediate_Empty())
                {
                    if (!set.Contains(pid.Value))
                        set.Add(pid.Value);
                }
            }

            return set;
        }
    }
}
