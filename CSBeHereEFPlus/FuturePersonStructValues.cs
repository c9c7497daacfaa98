using System;
using System.Collections.Generic;

namespace CSBeHereEFPlus
{
    /// <summary>
    /// Several named values of a person's settings queued as a future; the first read runs the
    /// batch. A value that was never saved reads as null.
    /// </summary>
    public class FuturePersonStructValues<T> where T : struct
    {
        private readonly Func<Dictionary<string, T>> load;
        private Dictionary<string, T> values;

        public FuturePersonStructValues(Func<Dictionary<string, T>> load)
        {
            this.load = load;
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
