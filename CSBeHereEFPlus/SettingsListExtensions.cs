using System.Collections.Generic;
using System.Linq;

namespace CSBeHereEFPlus
{
    public static class SettingsListExtensions
    {
        /// <summary>
        /// Runs a settings list query now; a list that was never saved gives an empty result.
        /// </summary>
        public static IEnumerable<T> Immediate_Empty<T>(this IQueryable<T> query)
        {
            return query.ToList();
        }

        public static FuturePersonSettingsList_Empty<T> Future_Empty<T>(this IQueryable<T> query)
        {
            return new FuturePersonSettingsList_Empty<T>(query);
        }

        public static FuturePersonSettingsList_Nulling<T> Future_Null<T>(this IQueryable<T> query)
        {
            return new FuturePersonSettingsList_Nulling<T>(query);
        }
    }
}
