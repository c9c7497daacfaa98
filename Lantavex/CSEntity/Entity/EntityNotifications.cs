using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Lantavex.Entity
{
    /// <summary>
    /// Announces saved entity changes, grouped by entity type, to the listeners of EntitiesChanged.
    /// </summary>
    public static class EntityNotifications
    {
        public static event Action<Dictionary<Type, IEnumerable<DbChangeValue>>> EntitiesChanged;

        public static Task NotifyAsync(Dictionary<Type, IEnumerable<DbChangeValue>> changes)
        {
            var handler = EntitiesChanged;
            if (handler == null || changes.Count == 0)
                return Task.FromResult(0);
            return Task.Run(() => handler(changes));
        }
    }
}
