using Z.EntityFramework.Plus;

namespace CSBeHereEFPlus
{
    /// <summary>
    /// One named value of one person queued as a future: Value() runs the batch; a value that was
    /// never saved gives null.
    /// </summary>
    public class FuturePersonStructValue<T> where T : struct
    {
        private readonly QueryFutureValue<T?> future;

        public FuturePersonStructValue(QueryFutureValue<T?> afuture)
        {
            future = afuture;
        }

        public T? Value() => future.Value;
    }
}
