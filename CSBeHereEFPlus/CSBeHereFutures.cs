using System.Linq;
using JalnoTro;

namespace CSBeHereEFPlus
{
    /// <summary>
    /// Queries of a person's saved settings lists (personsettingssets by name), to be run at once
    /// or batched as futures.
    /// </summary>
    public static class CSBeHereFutures
    {
        /// <summary>
        /// Ids of the persons in the named settings list of the given person.
        /// </summary>
        public static IQueryable<int?> PersonSettingsPersonIdList(this CsbehereDbContext ctx, int personid, string settingsname)
        {
            return ctx.personsettingspersons
                .Where(psp => psp.personsettingsset.personid == personid && psp.personsettingsset.pssetname == settingsname)
                .Select(psp => psp.personid);
        }
    }
}
