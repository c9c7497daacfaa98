using System;

namespace CSBeHereEFPlus
{
    /// <summary>
    /// One named value of a person's settings queued as a future; Value() runs the batch and
    /// gives null when the value was never saved.
    /// </summary>
    public class FuturePersonStructValue<T> where T : struct
    {
        private readonly FuturePersonStructValues<T> values;
        private readonly string name;

        public FuturePersonStructValue(FuturePersonStructValues<T> values, string name)
        {
            this.values = values;
            this.name = name;
        }

        public T? Value() => values[name];
    }
}
