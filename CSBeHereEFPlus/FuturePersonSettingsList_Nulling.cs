using System.Collections.Generic;
using System.Linq;
using Z.EntityFramework.Plus;

namespace CSBeHereEFPlus
{
    /// <summary>
    /// A settings list query queued as a future: Value() runs the batch; a list with no items
    /// gives null, so the caller can fall back to its default.
    /// </summary>
    public class FuturePersonSettingsList_Nulling<T>
    {
        private readonly QueryFutureEnumerable<T> future;

        public FuturePersonSettingsList_Nulling(IQueryable<T> query)
        {
            future = query.Future();
        }

        public IEnumerable<T> Value()
        {
            var list = future.ToList();
            return list.Count == 0 ? null : list;
        }
    }
}
