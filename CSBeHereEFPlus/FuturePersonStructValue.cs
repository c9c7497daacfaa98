using System.Linq;
using Z.EntityFramework.Plus;

namespace CSBeHereEFPlus
{
    /// <summary>
    /// One named value of a person queued as a future; Value() gives null when it was never saved.
    /// </summary>
    public class FuturePersonStructValue<T> where T : struct
    {
        private readonly QueryFutureEnumerable<T> future;

        public FuturePersonStructValue(IQueryable<T> query)
        {
            future = query.Future();
        }

        public T? Value() => future.Select(v => (T?)v).FirstOrDefault();
    }
}
