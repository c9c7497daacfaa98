using System.Collections.Generic;
using System.Linq;
using Z.EntityFramework.Plus;

namespace CSBeHereEFPlus
{
    /// <summary>
    /// A settings list query queued as a future: Value() runs the batch; a list that was never
    /// saved gives an empty result.
    /// </summary>
    public class FuturePersonSettingsList_Empty<T>
    {
        private readonly QueryFutureEnumerable<T> future;

        public FuturePersonSettingsList_Empty(IQueryable<T> query)
        {
            future = query.Future();
        }

        public IEnumerable<T> Value() => future.ToList();
    }
}
