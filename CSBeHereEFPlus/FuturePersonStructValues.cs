using System;
using System.Collections.Generic;

namespace CSBeHereEFPlus
{
    /// <summary>
    /// Named values of one person (check boxes and the like) queued as a future: the first read
    /// runs the batch; a name that was never saved gives null.
    /// </summary>
    public class FuturePersonStructValues<T> where T : struct
    {
        private readonly Func<Dictionary<string, T>> load;
        private Dictionary<string, T> values;

        public FuturePersonStructValues(Func<Dictionary<string, T>> aload)
        {
            load = aload;
        }

        public T? this[string name]
        {
            get
            {
                values = values ?? load();
                return values.TryGetValue(name, out var v) ? v : (T?)null;
            }
        }
    }
}
