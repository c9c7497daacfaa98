using System;
using System.Collections.Generic;

namespace CSBeHereEFPlus
{
    /// <summary>
    /// Named values of a person (checkboxes, ints) queued as a future: the first indexer read runs
    /// the batch; a name that was never saved gives null.
    /// </summary>
    public class FuturePersonStructValues<T> where T : struct
    {
        private readonly Func<Dictionary<string, T>> resolve;
        private Dictionary<string, T> values;

        public FuturePersonStructValues(Func<Dictionary<string, T>> resolve)
        {
            this.resolve = resolve;
        }

        public T? this[string name]
        {
            get
            {
                if (values == null)
                    values = resolve();
                return values.TryGetValue(name, out T v) ? v : (T?)null;
            }
        }
    }
}
